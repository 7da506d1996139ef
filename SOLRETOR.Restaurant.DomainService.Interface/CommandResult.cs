using System;
using System.Runtime.Serialization;

namespace SOLRETOR.Restaurant.DomainService.Interface
{
    /// <summary>
    /// The outcome of a command: Message is empty on success and tells the fault otherwise.
    /// Exception is set with every failure in-process; it does not travel over WCF.
    /// </summary>
    [DataContract]
    public class CommandResult
    {
        [DataMember]
        public bool IsSuccess { get; set; }

        [DataMember]
        public string Message { get; set; }

        public Exception Exception { get; set; }
    }
}
