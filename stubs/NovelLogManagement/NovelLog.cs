// Stand-in for the maker's logging library (NovelLogManagement): hands each entry on to log4net,
// configured with its console appender when nothing else configured it.
using System.Reflection;
using log4net;
using log4net.Config;
using log4net.Repository;

public enum Log4NetLevel
{
    Debug,
    Info,
    Warn,
    Error,
    Fatal
}

namespace NovelLogManagement
{
    public static class NovelLog
    {
        public static void WriteLog(Log4NetLevel level, string strApplication, string strModule, string strFormat, params object[] args)
        {
            ILoggerRepository repository = LogManager.GetRepository(Assembly.GetExecutingAssembly());
            if (!repository.Configured)
            {
                BasicConfigurator.Configure(repository);
            }
            ILog log = LogManager.GetLogger(Assembly.GetExecutingAssembly(), strApplication + "." + strModule);
            string strMessage = string.Format(strFormat, args);
            switch (level)
            {
                case Log4NetLevel.Debug:
                    log.Debug(strMessage);
                    break;
                case Log4NetLevel.Info:
                    log.Info(strMessage);
                    break;
                case Log4NetLevel.Warn:
                    log.Warn(strMessage);
                    break;
                case Log4NetLevel.Error:
                    log.Error(strMessage);
                    break;
                default:
                    log.Fatal(strMessage);
                    break;
            }
        }
    }
}
