/*
 * Exception raised when the server refuses to serve this device; it carries the refusal reason
 * both as a public field and in its message.
 */
using System;

namespace Agent
{
    public enum RefuseServiceExceptionReason
    {
        BootTickInvalid
    }

    /// <summary>
    /// The server refuses to serve this device.
    /// </summary>
    public class RefuseServiceException : Exception
    {
        public RefuseServiceExceptionReason Reason;

        /// <summary>
        /// For BootTickInvalid the message reads "Service refused: BootTickInvalid".
        /// </summary>
        public RefuseServiceException(RefuseServiceExceptionReason reason)
            : base("Service refused: " + reason.ToString())
        {
            Reason = reason;
        }
    }
}
