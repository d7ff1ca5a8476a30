// Заменитель (stand-in) сервера Rallatro для SDK (см. Program.cs): не настоящий сервер, хранит все в памяти.
using System.Collections.Concurrent;
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Rallatro.Stubs.RallatroServer;

/// <summary>Сеанс входа: маркер и учетная запись.</summary>
public sealed class Session
{
    public string Token;
    public int AccountId;
    public string Application;
    public DateTime Created = DateTime.UtcNow;
}

/// <summary>Подписка соединения хаба: операция (как ее прислал клиент), тип сущности и ее идентификатор (-1 - все).</summary>
public sealed record Subscription(JToken Operation, string EntityType, int EntityId);

/// <summary>
/// Хранилище в памяти: по виду ресурса (например, "core/nodes") - записи JSON по идентификатору, плюс значения по ключу
/// (договорное потребление узла, данные точки учета), сеансы и подписки хаба.
/// </summary>
public sealed class Store
{
    /// <summary>Тип сущности (имя EntityType для рассылки) и свойство запроса, в котором лежит сама сущность.</summary>
    private static readonly Dictionary<string, (string EntityType, string Wrap)> Kinds = new(StringComparer.OrdinalIgnoreCase)
    {
        ["core/nodes"] = ("Node", "Node"), ["core/nodegroups"] = ("NodeGroup", "NodeGroup"),
        ["core/measurepoints"] = ("MeasurePoint", "MeasurePoint"), ["admin/accounts"] = ("Account", "Account"),
        ["tasks/autoreportingtasks"] = ("ReportGeneratingTask", "Task"), ["announcements"] = ("Announcement", "Announcement"),
        ["core/equipment"] = ("Device|Equipment", null), ["core/equipmentmodels"] = ("EquipmentModel", null),
        ["reporting/reporttemplates"] = ("ReportTemplate", null), ["reporting/reports"] = ("Report", null),
        ["inventory/suppliers"] = ("Supplier", null), ["inventory/servicecompanies"] = ("ServiceCompany", null),
        ["inventory/customers"] = ("Customer", null), ["inventory/customattributes"] = ("CustomAttribute", null),
        ["communal/rooms"] = ("Room", "Room"), ["communal/houses"] = ("House", null), ["core/nodejobs"] = ("NodeJob", null),
        ["poll/pollports"] = ("PollPort", null), ["poll/pollportgroups"] = ("PollPortGroup", null),
        ["poll/pollsessions"] = ("PollSession", null), ["poll/polltasks"] = ("PollTask", "PollTask"), ["incidents"] = ("Incident", null),
        ["core/balancegroups"] = ("BalanceGroup", null), ["admin/accountgroups"] = ("AccountGroup", "Group"),
        ["admin/accountlog"] = ("AccountLog", null), ["admin/messages"] = ("MessagesStorage", null), ["admin/systemlog"] = ("SystemLog", null),
        ["notifications"] = ("Empty|None", null),
    };

    private readonly object _sync = new();
    private readonly Dictionary<string, SortedDictionary<int, JObject>> _records = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, int> _lastId = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, JToken> _values = new(StringComparer.OrdinalIgnoreCase);

    public readonly ConcurrentDictionary<string, Session> Sessions = new();
    public readonly ConcurrentDictionary<string, (Session Session, List<Subscription> Subscriptions)> Connections = new();
    public IHubContext<ServerHub> Hub;

    /// <summary>Нештатная ситуация в форме IncidentView (строит Api), в которой SDK читает ее изменения.</summary>
    public Func<JObject, JObject> IncidentView;

    /// <summary>Загружает учетные записи из файла настроек: { "Accounts": [ { Id, Login, Password, DisplayName, IsAdmin, EMail, Permissions: [имена AccessRight] } ] }.</summary>
    public Store(string accountsFile)
    {
        // Идентификаторы типов работ до 100 сервер держит для своих, системных (NodeJobType.IsSystem): новые нумеруются с 100.
        _lastId["core/nodejobtypes"] = 99;
        foreach (JObject a in JObject.Parse(File.ReadAllText(accountsFile))["Accounts"])
        {
            var account = new JObject { ["Id"] = a["Id"], ["Login"] = a["Login"], ["DisplayName"] = a["DisplayName"],
                ["IsAdmin"] = a["IsAdmin"] ?? false, ["EMail"] = a["EMail"] };
            Put("admin/accounts", (int)a["Id"], new JObject { ["Account"] = account, ["Password"] = a["Password"], ["Permissions"] = a["Permissions"] ?? new JArray() });
        }
    }

    public static JObject Entity(string kind, JObject record)
    {
        if (record == null || !Kinds.TryGetValue(kind, out var k) || k.Wrap == null) { return record; }
        if (record[k.Wrap] is not JObject e) { record[k.Wrap] = e = new JObject(); }
        return e;
    }

    private SortedDictionary<int, JObject> Of(string kind)
    {
        if (!_records.TryGetValue(kind, out var d)) { _records[kind] = d = new SortedDictionary<int, JObject>(); }
        return d;
    }

    public List<JObject> Records(string kind) { lock (_sync) { return Of(kind).Values.ToList(); } }

    public IEnumerable<JObject> Entities(string kind) => Records(kind).Select(r => Entity(kind, r));

    public JObject Find(string kind, int id) { lock (_sync) { return Of(kind).TryGetValue(id, out var r) ? r : null; } }

    private void Put(string kind, int id, JObject record)
    {
        Entity(kind, record)["Id"] = id;
        lock (_sync)
        {
            Of(kind)[id] = record;
            _lastId[kind] = Math.Max(id, _lastId.GetValueOrDefault(kind));
        }
    }

    /// <summary>Сохраняет новую запись, присваивая ей следующий идентификатор вида.</summary>
    public int Add(string kind, JObject record)
    {
        int id;
        lock (_sync) { id = _lastId.GetValueOrDefault(kind) + 1; Put(kind, id, record); }
        Notify(kind, id, "New", record);
        return id;
    }

    public bool Replace(string kind, int id, JObject record)
    {
        lock (_sync)
        {
            if (!Of(kind).ContainsKey(id)) { return false; }
            Put(kind, id, record);
        }
        Notify(kind, id, "Updated", record);
        return true;
    }

    public bool Remove(string kind, int id)
    {
        JObject record;
        lock (_sync)
        {
            if (!Of(kind).Remove(id, out record)) { return false; }
        }
        Notify(kind, id, "Deleted", record);
        return true;
    }

    /// <summary>Изменяет поля сохраненной сущности и рассылает изменение.</summary>
    public JObject Patch(string kind, int id, JObject values)
    {
        JObject record, e;
        lock (_sync)
        {
            record = Find(kind, id);
            e = Entity(kind, record);
            if (e == null) { return null; }
            foreach (var p in values.Properties()) { e[p.Name] = p.Value; }
        }
        Notify(kind, id, "Updated", record);
        return e;
    }

    public JToken Value(string key) { lock (_sync) { return _values.GetValueOrDefault(key); } }

    public void SetValue(string key, JToken value) { lock (_sync) { _values[key] = value; } }

    /// <summary>Записи с датой по ключу (данные точки учета): дата записи - ее ключ.</summary>
    public JObject Dated(string key)
    {
        lock (_sync)
        {
            if (_values.GetValueOrDefault(key) is not JObject d) { _values[key] = d = new JObject(); }
            return d;
        }
    }

    /// <summary>Операция рассылки последних данных точки учета (MeasurePointLastDataChangedNotify или другое имя с LastData / LAST_DATA).</summary>
    private static bool IsLastData(JToken operation) => operation.ToString().Replace("_", "").Contains("LastData", StringComparison.OrdinalIgnoreCase);

    /// <summary>Операция рассылки строк журнала сеанса опроса (NOTIFY_POLL_LOG_MESSAGE).</summary>
    private static bool IsPollLog(JToken operation) => operation.ToString().Replace("_", "").Contains("PollLog", StringComparison.OrdinalIgnoreCase);

    /// <summary>Операция рассылки расхождения часов оборудования и сервера (NotifyDeviceTimeDifference).</summary>
    private static bool IsTimeDifference(JToken operation) => operation.ToString().Contains("TimeDifference", StringComparison.OrdinalIgnoreCase);

    /// <summary>Операция рассылки выхода контроллера в online и из него (NOTIFY_CONTROLLER_IS_ONLINE_CHANGED).</summary>
    private static bool IsControllerOnline(JToken operation) => operation.ToString().Replace("_", "").Contains("ControllerIsOnline", StringComparison.OrdinalIgnoreCase);

    /// <summary>Рассылает выход контроллера в online или из него (ModemOnlineNotifyParameters) подписчикам ее операции (тип сущности Empty).</summary>
    public void NotifyControllerOnline(int equipmentId, JObject data) => NotifyData(IsControllerOnline, "Empty", equipmentId, data);

    /// <summary>Рассылает последние данные точки учета (MeasurePointLastData) подписчикам их операции.</summary>
    public void NotifyLastData(int measurePointId, JObject lastData) => NotifyData(IsLastData, "MeasurePoint", measurePointId, lastData);

    /// <summary>Рассылает строку журнала сеанса опроса (PollSessionLogMessage) подписчикам ее операции.</summary>
    public void NotifyPollLog(int pollSessionId, JObject message) => NotifyData(IsPollLog, "PollSession", pollSessionId, message);

    /// <summary>Рассылает расхождение часов оборудования и сервера (NotifyTimeDifferenceParameters) подписчикам ее операции.</summary>
    public void NotifyTimeDifference(int equipmentId, JObject data) => NotifyData(IsTimeDifference, "Device", equipmentId, data);

    /// <summary>Рассылает данные сущности подписчикам операции: одно уведомление на соединение.</summary>
    private void NotifyData(Func<JToken, bool> isOperation, string entityType, int entityId, JObject data)
    {
        foreach (var c in Connections)
        {
            Subscription sub;
            lock (c.Value.Subscriptions)
            {
                sub = c.Value.Subscriptions.FirstOrDefault(s => isOperation(s.Operation) && (s.EntityId == -1 || s.EntityId == entityId));
            }
            if (sub != null)
            {
                _ = Hub.Clients.Client(c.Key).SendAsync("Notify", sub.Operation,
                    new JObject { ["EntityType"] = entityType, ["EntityId"] = entityId, ["JsonData"] = data.ToString(Formatting.None) });
            }
        }
    }

    /// <summary>
    /// Рассылает Notify подписчикам типа сущности вида, одно уведомление на соединение и операцию; для операции ENTITY_CHANGED (EntityChanged) -
    /// EntityChangedNotifyParameters (для группы объектов учета с ее участниками, NodeGroupChangedParameters; нештатная ситуация, кроме удаленной,
    /// в форме IncidentView), иначе сама сущность.
    /// </summary>
    public void Notify(string kind, int id, string operation, JObject record)
    {
        if (Hub == null || !Kinds.TryGetValue(kind, out var k)) { return; }
        var entity = (kind == "incidents" && operation != "Deleted" ? IncidentView(record) : Entity(kind, record))?.ToString(Formatting.None);
        var additional = kind == "core/nodegroups" ? new JObject { ["NodesId"] = record?["Nodes"] ?? new JArray() }.ToString(Formatting.None) : null;
        foreach (var c in Connections)
        {
            Subscription[] subs;
            lock (c.Value.Subscriptions) { subs = c.Value.Subscriptions.ToArray(); }
            foreach (var s in subs.Where(s => k.EntityType.Split('|').Contains(s.EntityType, StringComparer.OrdinalIgnoreCase) && (s.EntityId == -1 || s.EntityId == id)
                && !IsLastData(s.Operation) && !IsPollLog(s.Operation) && !IsTimeDifference(s.Operation) && !IsControllerOnline(s.Operation)).DistinctBy(s => (s.Operation.ToString(), s.EntityType.ToLowerInvariant())))
            {
                var json = entity;
                if (string.Equals(s.Operation.ToString().Replace("_", ""), "EntityChanged", StringComparison.OrdinalIgnoreCase))
                {
                    json = new JObject { ["EntityType"] = s.EntityType, ["EntityId"] = id, ["Operation"] = operation, ["Entity"] = json, ["AdditionalData"] = additional }
                        .ToString(Formatting.None);
                }
                _ = Hub.Clients.Client(c.Key).SendAsync("Notify", s.Operation, new JObject { ["EntityType"] = s.EntityType, ["EntityId"] = id, ["JsonData"] = json });
            }
        }
    }
}
