/*
 * An empty interface and class, which AddApplicationServices registers as scoped.
 */
namespace Modelo.Shared.Notification;

public interface IEventNotificationService
{
}

public class EventNotificationService : IEventNotificationService
{
}
