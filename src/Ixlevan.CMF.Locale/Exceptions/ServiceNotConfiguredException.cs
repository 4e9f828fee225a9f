/*
 * Exception naming a service that has not been registered, with a message telling the caller to
 * register it.
 */
namespace Ixlevan.CMF.Locale.Exceptions
{
    public class ServiceNotConfiguredException : CMFLocaleException
    {
        public ServiceNotConfiguredException(string serviceName) : base($"The following service has not yet been configured: {serviceName}. Ensure the service has been registered correctly in your application.")
        {
        }
    }
}
