// Заменитель (stand-in) сервера Rallatro для SDK (см. Program.cs): не настоящий сервер, хранит все в памяти.
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json.Linq;

namespace Rallatro.Stubs.RallatroServer;

/// <summary>
/// Хаб api/v0.1/rpc/serverHub: клиент подписывается на рассылки (Subscribe/Unsubscribe) и завершает сеанс (Logout);
/// сервер шлет Notify(операция, {EntityType, EntityId, JsonData}) и Disconnected(код).
/// </summary>
public sealed class ServerHub : Hub
{
    private readonly Store _store;

    public ServerHub(Store store) { _store = store; }

    public override Task OnConnectedAsync()
    {
        var token = (string)Context.GetHttpContext()?.Items["token"];
        if (token == null || !_store.Sessions.TryGetValue(token, out var session))
        {
            Context.Abort();
            return Task.CompletedTask;
        }
        _store.Connections[Context.ConnectionId] = (session, new List<Subscription>());
        return base.OnConnectedAsync();
    }

    public override Task OnDisconnectedAsync(Exception exception)
    {
        _store.Connections.TryRemove(Context.ConnectionId, out _);
        return base.OnDisconnectedAsync(exception);
    }

    public JObject Subscribe(JToken operation, JToken entityType, int entityId)
    {
        if (_store.Connections.TryGetValue(Context.ConnectionId, out var c))
        {
            lock (c.Subscriptions) { c.Subscriptions.Add(new Subscription(operation, entityType.ToString(), entityId)); }
        }
        return new JObject { ["Result"] = c.Subscriptions != null };
    }

    public JObject Unsubscribe(JToken operation, JToken entityType, int entityId)
    {
        if (_store.Connections.TryGetValue(Context.ConnectionId, out var c))
        {
            lock (c.Subscriptions)
            {
                c.Subscriptions.RemoveAll(s => s.Operation.ToString() == operation.ToString() && s.EntityType == entityType.ToString() && s.EntityId == entityId);
            }
        }
        return new JObject { ["Result"] = true };
    }

    /// <summary>Завершает сеанс этого соединения: подписки снимаются, клиенту уходит Disconnected(Normal).</summary>
    public async Task Logout()
    {
        if (_store.Connections.TryGetValue(Context.ConnectionId, out var c))
        {
            lock (c.Subscriptions) { c.Subscriptions.Clear(); }
        }
        await Clients.Caller.SendAsync("Disconnected", "Normal");
    }
}
