/*
 * Defines the data layer's exception type with the usual constructors: none, a message, a message
 * with an inner exception, and the protected constructor used when deserializing.
 */
using System;
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace Mmo.Data
{
    public class MmoDataException : Exception
    {
        public MmoDataException() { }

        protected MmoDataException([NotNull] SerializationInfo info,
            StreamingContext context) : 
            base(info, context) { }

        /// <inheritdoc />
        public MmoDataException(string message) : base(message) {}

        /// <inheritdoc />
        public MmoDataException(string message, Exception innerException) : 
            base(message, innerException) { }
    }
}
