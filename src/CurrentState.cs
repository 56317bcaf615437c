using System;

namespace Agent
{
    /// <summary>
    /// The device's state as the server last reported it.
    /// </summary>
    public class CurrentState
    {
        public string StudentId = "";
        public bool DeviceStolen = false;
        public bool RefuseService = false;
        public bool Connected = false;
    }
}
