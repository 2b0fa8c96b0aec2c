using System;
using System.Runtime.Serialization;

namespace ForeignMigratorCore
{
    /// <summary>
    /// Base of the migrator exceptions. The serialization constructor lets it cross remoting
    /// boundaries.
    /// </summary>
    [Serializable]
    public class MigratorException : System.ApplicationException
    {
        public MigratorException()
        { }

        public MigratorException(string message)
            : base(message)
        { }
        
        public MigratorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        protected MigratorException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Has no serialization constructor or attribute, so it cannot be serialized.
    /// </summary>
    public class DeprecatedPlatformException : MigratorException
    {
        public DeprecatedPlatformException(string message)
            : base(message)
        { }
    }

    [Serializable]
    public sealed class ConnectionLostException : MigratorException
    {
        public ConnectionLostException()
        { }

        public ConnectionLostException(string message, Exception innerException)
            : base(message, innerException)
        { }

        private ConnectionLostException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception of this type used for windows zero migration only when the attempt to connect to the windows host happened.
    /// </summary>
    [Serializable]
    public abstract class ConnectionToWindowsHostException : MigratorException
    {
        public ConnectionToWindowsHostException() : base() { }

        /// <summary>
        /// Passes an empty message and keeps only the inner exception.
        /// </summary>
        public ConnectionToWindowsHostException(Exception innerException) : base(string.Empty, innerException) { }

        protected ConnectionToWindowsHostException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Exception of this type thrown when the windows agent has not started. Used for windows zero migration only.
    /// </summary>
    public sealed class WinAgentIsNotRunningException : ConnectionToWindowsHostException
    {
        /// <summary>
        /// Not marked Serializable.
        /// </summary>
        public WinAgentIsNotRunningException(Exception innerException)
            : base(innerException)
        {
        }
    }

    /// <summary>
    /// Exception of this type thrown when the windows credentials to the host are wrong.
    /// </summary>
    [Serializable]
    public abstract class WrongUserCredentialsException : ConnectionToWindowsHostException
    {
        public WrongUserCredentialsException() : base() { }
        
        protected WrongUserCredentialsException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }

    [Serializable]
    public sealed class InvalidUserLoginPasswordException : WrongUserCredentialsException
    {
        public InvalidUserLoginPasswordException() : base() { }

        protected InvalidUserLoginPasswordException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }

    [Serializable]
    public sealed class UserIsNotAdministratorException : WrongUserCredentialsException
    {
        public UserIsNotAdministratorException() : base() { }

        protected UserIsNotAdministratorException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }

    /// <summary>
    /// Exception thrown when zero migrator tries connect to a windows host where another migration already performs.
    /// </summary>
    [Serializable]
    public sealed class WinAgentAlreadyUsedException : ConnectionToWindowsHostException
    {
        public WinAgentAlreadyUsedException() : base() { }

        protected WinAgentAlreadyUsedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Used in Samba mode only, when the attempt of authenticating to the samba share with administrator login and password was failed.
    /// </summary>
    public sealed class WindowsHostIsUnavailableViaWNet : ConnectionToWindowsHostException
    {
        public WindowsHostIsUnavailableViaWNet(Exception innerException)
            : base(innerException)
        {
        }
    }
}
