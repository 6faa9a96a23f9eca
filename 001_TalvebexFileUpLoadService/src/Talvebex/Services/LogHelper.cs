using System;
using log4net;

namespace Talvebex.Services
{
    /// <summary>
    /// Hands out the log4net logger of a type; the service logs its failures through it.
    /// </summary>
    public static class LogHelper
    {
        public static ILog GetLogger(Type type)
        {
            return LogManager.GetLogger(type);
        }
    }
}
