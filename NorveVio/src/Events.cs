using System;

namespace NorveVio
{
    /// <summary>
    /// One 32-byte event record, as the journal read returns it and as the controller sends it
    /// live: record number (4), time (4, seconds since 1970-01-01 00:00:00), event code (1),
    /// direction (1), user id (4), the rest zero. Numbers go most significant byte first.
    /// </summary>
    class Events
    {
        public const int EVENT_STRUCT_LENGTH = 32;

        public struct EventStruct
        {
            public UInt32 number;
            public UInt32 time;
            public Byte code;
            public Byte direction;
            public UInt32 userId;
        }

        //---------------------------------------------------
        public EventStruct event_struct_get(Byte[] data)
        {
            EventStruct eventStruct = new EventStruct();

            eventStruct.number = uint32_get(data, 0);
            eventStruct.time = uint32_get(data, 4);
            eventStruct.code = data[8];
            eventStruct.direction = data[9];
            eventStruct.userId = uint32_get(data, 10);

            return eventStruct;
        }
        //---------------------------------------------------
        public string event_parse(EventStruct eventStruct, string separator)
        {
            DateTime time = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(eventStruct.time);

            return string.Join(separator, new string[] {
                eventStruct.number.ToString(),
                time.ToString("dd.MM.yyyy HH:mm:ss"),
                eventStruct.code.ToString(),
                eventStruct.direction.ToString(),
                eventStruct.userId.ToString() });
        }
        //---------------------------------------------------
        private UInt32 uint32_get(Byte[] data, int offset)
        {
            return ((UInt32)data[offset] << 24) | ((UInt32)data[offset + 1] << 16) | ((UInt32)data[offset + 2] << 8) | data[offset + 3];
        }
    }
}
