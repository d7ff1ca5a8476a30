// Заменитель (stand-in) сервера Rallatro для SDK (см. Program.cs): не настоящий сервер, хранит все в памяти.
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Rallatro.Stubs.RallatroServer;

/// <summary>Ответ с ошибкой в форме, которую читает RestClient SDK: заголовок X-Rallatro-Has-extended-error и {ErrorCode, ErrorMessage, Data}.</summary>
public sealed record Fail(int Status, int Code, string Message);

/// <summary>Запрос к маршруту: сегменты пути после api/v0.1/, параметры маршрута и строки запроса, тело JSON и сеанс.</summary>
public sealed class Req
{
    public HttpContext Http;
    public string Method;
    public string[] Seg;
    public Dictionary<string, string> P = new(StringComparer.OrdinalIgnoreCase);
    public JToken Body;
    public Session Session;

    public JObject B => Body as JObject ?? new JObject();
    public JArray A => Body as JArray ?? new JArray();
    public int Id(string name = "id") => int.Parse(P[name], CultureInfo.InvariantCulture);
    public DateTime Date(string name) => DateTime.Parse(P[name], CultureInfo.InvariantCulture);
    public string Q(string name) => Http.Request.Query[name].FirstOrDefault();
    public string[] Qs(string name) => Http.Request.Query[name].Where(x => x != null).ToArray();
}

/// <summary>Маршруты REST заменителя: таблица маршрутов ROUTES.md и общее хранилище для путей вида Раздел/Вид[/id].</summary>
public sealed class Api
{
    private readonly Store _s;
    private readonly List<(string Method, string[] Pattern, Func<Req, object> Handler)> _routes = new();

    private static readonly Dictionary<string, int> DataTypes = new(StringComparer.OrdinalIgnoreCase)
    { ["Current"] = 4, ["Interval"] = 16, ["Month"] = 32, ["Day"] = 64, ["Hour"] = 128, ["PowerProfile"] = 256, ["Totals"] = 512 };

    /// <summary>Имена значений ReportType и ReportEntity (индекс - значение), в которых SDK передает фильтры отчетов.</summary>
    private static readonly string[] ReportTypes = ("None ParametersSheet Act Summary MeasurePointConsumptionParameters Balance FixedNodes CommunalMeasurePointSummary SystemState "
        + "NodePassport BalanceGroup NodeJob Calibration WorkOrder NodeMeasurePointSummary NodeSection Register BalanceSummary SummaryInterval EquipmentSummary IncidentSummary "
        + "CompareMeasurePointConsumption CompareNodeConsumption RaisingOn Dispose RepeatedPermit Failure Check FirstPermit LowQualityWater LowQualityHotWater FirstPermitForNode "
        + "RepeatedPermitForNode MeasurePointSummaryAdmissionDate SummaryWorkOrder AccountSummaryActivity Json DriversSummary Energy Doer Complaint FlatDeviceSummary LogEvents").Split(' ');

    private static readonly string[] ReportEntities = "None MeasurePoint Node Room House Device System BalanceGroup NodeJob".Split(' ');

    public Api(Store store)
    {
        _s = store;
        _s.IncidentView = incident => (JObject)IncidentViews(new JArray(incident))[0];

        // Вход, выход, сведения о сервере, восстановление пароля.
        R("POST Login", Login);
        R("POST Login/Domain", r => new Fail(401, 2, "Вход с учетной записью Windows заменителем сервера не поддерживается"));
        R("GET Login/Current", r => { var a = _s.Find("admin/accounts", r.Session.AccountId);
            if (a == null) { return new Fail(401, 6, "Учетная запись сеанса удалена"); }
            var rights = (a["Permissions"] ?? new JArray()).Where(x => x.Type == JTokenType.String || x["IsDenied"]?.Type != JTokenType.Boolean || !(bool)x["IsDenied"])
                .Select(x => x.Type == JTokenType.Object ? x["AccessRight"]?.ToString() : x.ToString());
            return O("Account", a["Account"], "Permissions", new JArray(rights), "AccountGroups", new JArray()); });
        R("GET Login/ExtraInfo", r => O("License", null, "LocalTimeZoneOffset", LocalOffset(), "DefaultTerritory", _s.Entities("core/territories").FirstOrDefault(),
            "GuiParameters", null, "TimeZones", new JArray(O("Offset", LocalOffset(), "Title", TimeZoneInfo.Local.DisplayName))));
        R("GET ServerInfo", r => O("Type", "RallatroServer (stand-in)", "Build", 0, "Version", "0.1", "FullVersion", "0.1.0.0", "FileVersion", "0.1.0.0",
            "ServerTime", DateTime.UtcNow, "OsDescription", RuntimeInformation.OSDescription, "ReportingEngine", ""));
        R("PUT Logout/CurrentToken", r => { _s.Sessions.TryRemove(r.Session.Token, out _); return null; });
        R("PUT Logout/{accountId}", r => { Kick(r.Id("accountId")); return null; });
        R("POST LoginRecovery/Request/{login}", RecoveryRequest);
        R("POST LoginRecovery/Check", r => _s.Value("recovery/" + (string)r.B["Token"]) == null ? new Fail(400, 6, "Маркер восстановления пароля недействителен") : null);
        R("POST LoginRecovery/Reset", r => { var login = (string)_s.Value("recovery/" + (string)r.B["Token"]);
            var a = login == null ? null : Account(login);
            if (a == null) { return new Fail(400, 6, "Маркер восстановления пароля недействителен"); }
            a["Password"] = r.B["NewPassword"]; _s.SetValue("recovery/" + (string)r.B["Token"], null); return null; });

        // Учетные записи и администрирование.
        R("PUT Admin/Accounts/{id}/Password", r => { var a = _s.Find("admin/accounts", r.Id()); if (a == null) { return NotFound("admin/accounts", r.Id()); }
            a["Password"] = r.B["NewPassword"]; return null; });
        R("GET Admin/Accounts/{id}", r => { var a = _s.Find("admin/accounts", r.Id()); if (a == null) { return NotFound("admin/accounts", r.Id()); }
            var rights = new JArray((a["Permissions"] ?? new JArray()).Select(x => x.Type == JTokenType.String ? O("AccessRight", x, "IsDenied", false) : x));
            return O("Account", a["Account"], "Permissions", rights, "InheritedPermissions", new JArray(), "AccountGroupMembership", new JArray(), "AllowedEntities", a["AllowedEntities"],
                "AllowedRooms", a["RoomList"] ?? new JArray(), "IpAddressList", new JArray(), "NotificationParameters", a["NotificationParameters"] ?? new JArray()); });
        R("GET Admin/Accounts/Own/Notifications", r => _s.Value("admin/accounts/notifications/" + r.Session.AccountId) ?? O("NotificationParameters", new JArray(), "Nodes", new JArray()));
        R("PUT Admin/Accounts/Own/Notifications", r => Set("admin/accounts/notifications/" + r.Session.AccountId,
            O("NotificationParameters", r.B["NotificationParameters"] ?? r.B["Parameters"] ?? new JArray(), "Nodes", new JArray())));
        R("GET Admin/Accounts", r => new JArray(_s.Records("admin/accounts").Where(a => r.Q("accountGroupId") == null
            || (a["Groups"] as JArray)?.Any(g => g.ToString() == r.Q("accountGroupId")) == true).Select(a => a["Account"])));
        R("GET Admin/Accounts/Public/NodeViaGroups/{nodeId}", r => L("admin/accounts"));
        R("GET Admin/Accounts/Public", r => new JArray(_s.Entities("admin/accounts").Select(PublicAccount)));
        R("GET Admin/AccountGroups", r => O("AccountGroups", L("admin/accountgroups"), "Members", GroupMembers(_s.Records("admin/accountgroups"))));
        R("GET Admin/AccountGroups/{id}", r => { var g = _s.Find("admin/accountgroups", r.Id()); return g == null ? NotFound("admin/accountgroups", r.Id())
            : O("AccountGroup", g["Group"], "Permissions", g["Permissions"], "AllowedEntities", g["AllowedEntities"] as JObject ?? new JObject(), "Members", GroupMembers(new[] { g })); });
        R("GET Admin/Accounts/{id}/Sessions", r => new JArray(_s.Sessions.Values.Where(x => x.AccountId == r.Id()).Select(x =>
            O("AccountId", x.AccountId, "OriginalIpAddress", "127.0.0.1", "CreationDate", x.Created, "LastActivityDate", DateTime.UtcNow,
              "ExpireDate", x.Created.AddDays(1), "Application", x.Application))));
        R("PUT Admin/Accounts/Password", r => { var a = _s.Find("admin/accounts", r.Session.AccountId);
            if (a == null || (string)a["Password"] != (string)r.B["CurrentPassword"]) { return new Fail(400, 3, "Имя входа или пароль указаны неверно"); }
            a["Password"] = r.B["NewPassword"]; return null; });
        R("PUT Admin/Accounts/{id}", r => { var old = _s.Find("admin/accounts", r.Id()); var b = r.B;
            if (old != null && b["Password"]?.Type is null or JTokenType.Null) { b["Password"] = old["Password"]; }
            return _s.Replace("admin/accounts", r.Id(), b) ? Saved(r.Id()) : NotFound("admin/accounts", r.Id()); });
        R("GET Admin/AccountLog/{start}/{end}", r => Period("admin/accountlog", "Date", r, r.Qs("accountId").Length == 0 ? null : e => r.Qs("accountId").Contains(e["AccountId"]?.ToString())));
        R("GET Admin/SystemLog/{start}/{end}", r => Period("admin/systemlog", "DateTime", r));
        R("GET Admin/Messages/{start}/{end}", r => Period("admin/messages", "Date", r));
        R("PUT Admin/Messages/{id}/{command}", r => _s.Patch("admin/messages", r.Id(), O("LastCommand", r.P["command"])) == null ? NotFound("admin/messages", r.Id()) : null);
        R("GET Admin/SystemParameters", r => SystemParameters(null));
        R("PUT Admin/SystemParameters", r => { SystemParameters(r.B); return null; });
        R("GET Admin/SystemParameters/DefaultDisplayUnits", r => SystemParameters(null)["SystemParameters"]["DefaultDisplayUnits"]);
        R("GET Admin/SystemParameters/MeasurePointDiagDefaults", r => SystemParameters(null)["DefaultMeasurePointDiagParameters"]);
        R("POST Admin/SystemParameters/TestSmtp", r => null);
        R("POST Admin/Activation", r => new Fail(400, 5000, "Активация лицензии заменителем сервера не поддерживается: он не сервер лицензий"));
        R("POST Admin/BackupDatabase", r => O("FileName", (string)r.B["FileName"] ?? "rallatro.bak"));

        // Объекты учета, группы, секции, точки учета.
        R("POST Core/Nodes", r => { int id = Create(r, "core/nodes"); SetGroups(id, r.B["NodeGroups"]); return Saved(id, "Number", Number("core/nodes", "Number", id)); });
        // Температурный график, которого нет в запросе, не изменился: сервер оставляет сохраненный.
        R("PUT Core/Nodes/{id}", r => { if (r.B["ContractTemperature"] is not JObject) { r.B["ContractTemperature"] = _s.Find("core/nodes", r.Id())?["ContractTemperature"]; }
            if (!_s.Replace("core/nodes", r.Id(), r.B)) { return NotFound("core/nodes", r.Id()); }
            SetGroups(r.Id(), r.B["NodeGroups"]); History(r.Id(), () => { BindEquipment(r.Id(), r.B["Equipment"]?["Equipment"]); return null; });
            return Saved(r.Id(), "Number", Number("core/nodes", "Number", r.Id())); });
        R("PUT Core/Nodes/{id}/Equipment", r => Find("core/nodes", r.Id()) ?? History(r.Id(), () => Each(r.B["Equipment"], e => _s.Patch("core/equipment", e, O("NodeId", r.Id())))) ?? Saved(r.Id()));
        R("PUT Core/Nodes/{id}/ResponsiblePerson", r => _s.Patch("core/nodes", r.Id(), r.B) == null ? NotFound("core/nodes", r.Id()) : Saved(r.Id()));
        R("POST Core/Nodes/{id}/Seasons", r => Find("core/nodes", r.Id()) ?? Append("core/nodes/seasons/" + r.Id(), r.Body));
        R("GET Core/Nodes/{id}/Seasons", r => _s.Value("core/nodes/seasons/" + r.Id()) ?? new JArray());
        R("GET Core/Nodes/{nodeId}/UserDiagParams", r => _s.Value("core/nodes/userdiagparams/" + r.P["nodeId"]) ?? new JArray());
        R("PUT Core/Nodes/{nodeId}/UserDiagParams", r => Set("core/nodes/userdiagparams/" + r.P["nodeId"], r.Body));
        R("PUT Core/Nodes/List", r => { var nodes = L("core/nodes", e => Ids(r).Length == 0 || Ids(r).Contains(e["Id"].ToString()));
            var group = r.Q("nodeGroupId") ?? r.B["NodeGroupId"]?.ToString();
            if (!string.IsNullOrEmpty(group)) { var members = Members(_s.Find("core/nodegroups", int.Parse(group)) ?? new JObject())["Members"].Select(x => x.ToString()).ToList();
                nodes = new JArray(nodes.Where(n => members.Contains(n["Id"].ToString()))); }
            var ids = nodes.Select(n => n["Id"].ToString()).ToHashSet();
            return O("Nodes", nodes, "MeasurePoints", L("core/measurepoints", e => ids.Contains(e["NodeId"]?.ToString() ?? "")), "Servicemen", new JArray(), "ServiceCompanies", new JArray(),
                "Customers", new JArray(), "Suppliers", new JArray(), "NodeSuppliers", new JArray(), "Signaling", new JArray(), "Territories", L("core/territories")); });
        R("GET Core/Nodes/FormData", r => NodeForm(null));
        R("GET Core/Nodes/FormData/{nodeId}", r => NodeForm(r.Id("nodeId")));
        R("GET Core/Nodes/FormData/{nodeId}/Edit", r => NodeForm(r.Id("nodeId")));
        R("GET Core/Nodes/{id}", r => Node(Store.Entity("core/nodes", _s.Find("core/nodes", r.Id()))) ?? NotFound("core/nodes", r.Id()));
        R("GET Core/Nodes/Number/{number}", r => Node(_s.Entities("core/nodes").FirstOrDefault(Eq("Number", r.P["number"]))) ?? new Fail(404, 1000, "Объект учета не найден"));
        R("PUT Core/Nodes/{id}/Type/{type}", r => _s.Patch("core/nodes", r.Id(), O("Type", r.P["type"])) == null ? NotFound("core/nodes", r.Id()) : null);
        R("POST Core/Nodes/{id}/Groups/{action}", r => { var now = _s.Records("core/nodegroups").Where(g => (g["Nodes"] as JArray)?.Any(x => (int)x == r.Id()) == true)
                .Select(g => Store.Entity("core/nodegroups", g)["Id"].ToString()).ToHashSet();
            var given = r.Qs("id").ToHashSet();
            var groups = r.P["action"].ToLowerInvariant() switch { "add" => now.Union(given), "remove" => now.Except(given), _ => given };
            SetGroups(r.Id(), new JArray(groups.Select(int.Parse))); return null; });
        R("GET Core/NodeGroups", r => new JArray(_s.Records("core/nodegroups").Select(Members)));
        R("GET Core/NodeGroups/Tree", r => new JArray(_s.Records("core/nodegroups").Where(g => g["NodeGroup"]?["IsTree"]?.Type == JTokenType.Boolean && (bool)g["NodeGroup"]["IsTree"]).Select(Members)));
        R("GET Core/NodeGroups/{id}", r => Find("core/nodegroups", r.Id()) ?? Members(_s.Find("core/nodegroups", r.Id())));
        R("POST Core/NodeSections/Node/{nodeId}", r => Saved(Create(r, "core/nodesections", O("NodeId", r.Id("nodeId")))));
        R("GET Core/NodeSections/Node/{nodeId}", r => L("core/nodesections", Eq("NodeId", r.P["nodeId"])));
        R("GET Core/NodeSections/{id}/Info", r => { var e = _s.Find("core/nodesections", r.Id());
            return e == null ? NotFound("core/nodesections", r.Id()) : O("Id", r.Id(), "NodeSection", e, "Node", Store.Entity("core/nodes", _s.Find("core/nodes", (int?)e["NodeId"] ?? 0))); });
        R("POST Core/MeasurePoints", r => { PointWithDevice(r); int id = Create(r, "core/measurepoints"); return Saved(id, "Number", Number("core/measurepoints", "ServiceNumber", id)); });
        R("PUT Core/MeasurePoints/{id}", r => _s.Replace("core/measurepoints", r.Id(), PointWithDevice(r)) ? Saved(r.Id()) : NotFound("core/measurepoints", r.Id()));
        R("GET Core/MeasurePoints/Node/{nodeId}", r => MeasurePoints(Eq("NodeId", r.P["nodeId"])));
        R("GET Core/MeasurePoints/Room/{roomId}", r => MeasurePoints(Eq("RoomId", r.P["roomId"])));
        R("GET Core/MeasurePoints/PollConnection/{pollConnectionId}", r => MeasurePoints(Eq("PollConnectionId", r.P["pollConnectionId"])));
        R("PUT Core/MeasurePoints", r => { var group = r.Q("nodeGroupId");
            var members = group == null ? null : Members(_s.Find("core/nodegroups", int.Parse(group)) ?? new JObject())["Members"].Select(x => x.ToString()).ToHashSet();
            return MeasurePoints(e => (Ids(r).Length == 0 || Ids(r).Contains(e["Id"].ToString())) && (members == null || members.Contains(e["NodeId"]?.ToString() ?? ""))); });
        R("GET Core/MeasurePoints/{id}", r => MeasurePoint(_s.Find("core/measurepoints", r.Id())) ?? NotFound("core/measurepoints", r.Id()));
        R("GET Core/MeasurePoints/Number/{number}", r => MeasurePoint(_s.Records("core/measurepoints").FirstOrDefault(x => Eq("ServiceNumber", r.P["number"])(Store.Entity("core/measurepoints", x))))
            ?? new Fail(404, 1000, "Точка учета не найдена"));
        R("POST Core/MeasurePoints/{id}/Move/{nodeId}", r => _s.Patch("core/measurepoints", r.Id(), r.Q("newTitle") == null ? O("NodeId", r.Id("nodeId"))
            : O("NodeId", r.Id("nodeId"), "Title", r.Q("newTitle"))) == null ? NotFound("core/measurepoints", r.Id()) : null);
        R("GET Core/MeasurePoints/Equipment", r => O("MeasurePoints", L("core/measurepoints", e => Eq("DeviceId", r.Q("equipmentId"))(e) || Eq("CounterId", r.Q("equipmentId"))(e)), "EquipmentUsage", new JArray()));
        R("PUT Core/MeasurePoints/{id}/Sensors", r => Find("core/measurepoints", r.Id()) ?? Set("core/measurepoints/sensors/" + r.Id(), r.Body));
        R("GET Core/DetailedState/Nodes", r => new JArray(L("core/nodes").OfType<JObject>().Select(NodeState)));
        R("GET Core/DetailedState/Nodes/{nodeId}", r => new JArray(L("core/nodes", Eq("Id", r.P["nodeId"])).OfType<JObject>().Select(NodeState)));
        R("GET Core/DetailedState/MeasurePoints", r => PointStates(null));
        R("GET Core/DetailedState/MeasurePoints/{id}", r => PointStates(Eq("Id", r.P["id"])));
        R("GET Core/DetailedState/Houses/{id}", r => { var rooms = RoomsOf(r.P["id"]); return PointStates(e => rooms.Contains(e["RoomId"]?.ToString() ?? "")); });
        R("GET Core/DetailedState/Rooms/{roomId}", r => O("State", Store.Entity("communal/rooms", _s.Find("communal/rooms", r.Id("roomId")))?["State"] ?? 0, "MeasurePointServicingStatusStates", new JArray()));
        R("GET Core/ContractConsumption/Node/{id}", r => Contract("node/" + r.Id()));
        R("PUT Core/ContractConsumption/Node/{id}", r => SetContract("node/" + r.Id(), r.B));
        R("GET Core/ContractConsumption/MeasurePoint/{id}", r => Contract("measurepoint/" + r.Id()));
        R("PUT Core/ContractConsumption/MeasurePoint/{id}", r => SetContract("measurepoint/" + r.Id(), r.B));
        R("GET Core/ContractConsumption/MeasurePoint/{id}/Analysis/{dataType}/{start}/{end}", PointAnalysis);
        R("GET Core/ContractConsumption/Node/{id}/Analysis/{dataType}/{start}/{end}", NodeAnalysis);
        R("GET Core/BalanceGroups", r => { var groups = L("core/balancegroups");
            var ids = groups.SelectMany(g => (g["HeadMeasurePoints"] as JArray ?? new JArray()).Concat(g["ChildMeasurePoints"] as JArray ?? new JArray())).Select(x => x.ToString()).ToHashSet();
            return O("BalanceGroups", groups, "MeasurePointList", L("core/measurepoints", e => ids.Contains(e["Id"].ToString()))); });
        R("GET Core/BalanceGroups/{id}/Data/{dataType}/{start}/{end}", BalanceGroupData);

        // Оборудование.
        R("POST Core/EquipmentModels", r => { var ids = Modifications(r.B, null); return Saved(Create(r, "core/equipmentmodels"), "ModificationIds", ids); });
        R("PUT Core/EquipmentModels/{id}", r => { var ids = Modifications(r.B, _s.Find("core/equipmentmodels", r.Id()));
            return _s.Replace("core/equipmentmodels", r.Id(), r.B) ? Saved(r.Id(), "ModificationIds", ids) : NotFound("core/equipmentmodels", r.Id()); });
        R("POST Core/Equipment", r => History(int.TryParse(r.Q("nodeId"), out var node) ? node : 0, () => Saved(Create(r, "core/equipment", r.Q("nodeId") == null ? null : O("NodeId", int.Parse(r.Q("nodeId")))))));
        R("PUT Core/Equipment/{id}", r => { if (_s.Find("core/equipment", r.Id())?["NodeId"] is JToken node) { r.B["NodeId"] = node; }
            return _s.Replace("core/equipment", r.Id(), r.B) ? Saved(r.Id()) : NotFound("core/equipment", r.Id()); });
        R("GET Core/Equipment", r => EquipmentList(_ => true, r));
        R("GET Core/Equipment/Node/{nodeId}", r => EquipmentList(OnNode(r.P["nodeId"]), r));
        R("GET Core/Equipment/NodeGroup/{id}", r => { var nodes = (_s.Find("core/nodegroups", r.Id())?["Nodes"] as JArray)?.Select(x => x.ToString()).ToHashSet() ?? new HashSet<string>();
            return EquipmentList(e => nodes.Contains(e["NodeId"]?.ToString() ?? ""), r); });
        R("GET Core/Equipment/{id}", r => { var e = Store.Entity("core/equipment", _s.Find("core/equipment", r.Id())); if (e == null) { return NotFound("core/equipment", r.Id()); }
            var mps = L("core/measurepoints", x => Eq("DeviceId", r.P["id"])(x) || Eq("CounterId", r.P["id"])(x));
            return O("Equipment", e, "Model", Store.Entity("core/equipmentmodels", _s.Find("core/equipmentmodels", (int?)e["EquipmentModelId"] ?? 0)), "ChannelBind", new JArray(),
                "CellBind", new JArray(_s.Records("core/measurepoints").Where(m => (m["Device"] as JObject)?["DeviceId"]?.ToString() == r.P["id"])
                    .SelectMany(m => (m["Device"]["Cells"] as JArray ?? new JArray()).Select(c => { var b = (JObject)c.DeepClone(); b["MeasurePointId"] = Store.Entity("core/measurepoints", m)["Id"]; return b; }))), "AddressBind", new JArray(), "MeasurePoints", mps, "Nodes", L("core/nodes", Eq("Id", e["NodeId"])), "ModbusBinding", null); });
        R("GET Core/Equipment/View", r => new JArray(_s.Entities("core/equipment").Select(EquipmentView)));
        R("GET Core/Equipment/Comm", r => new JArray(_s.Entities("core/equipment").Select(EquipmentView).Where(v => (bool)v["Model"]["IsCommunicationDevice"])));
        R("GET Core/EquipmentHistory/Node/{nodeId}/{start}/{end}", r => Period("core/equipmenthistory", "DateTime", r, Eq("NodeId", r.P["nodeId"])));
        R("DELETE Core/EquipmentHistory/Node/{nodeId}", r => Each(new JArray(L("core/equipmenthistory", Eq("NodeId", r.P["nodeId"])).Select(e => e["Id"])), id => { _s.Remove("core/equipmenthistory", id); return null; }));
        R("PUT Core/Equipment/Node/{nodeId}/Connections", r => { foreach (var c in r.A.OfType<JObject>().Where(c => c["Id"]?.Type != JTokenType.Integer || (int)c["Id"] <= 0))
            { c["Id"] = _s.Add("core/pollconnections", (JObject)c.DeepClone()); }
            return Set("core/equipment/connections/" + r.P["nodeId"], r.A); });
        R("GET Core/GprsModems", r => new JArray());
        R("GET Core/GprsModems/{id}/Sessions/{start}/{end}", r => new JArray());
        R("POST Core/GprsModems/{id}/Disconnect", r => Find("core/equipment", r.Id()));
        R("POST Core/GprsModems/{id}/Call", r => Find("core/equipment", r.Id()));

        // Работы на объектах и комментарии к ним.
        R("GET Core/NodeJobs", r => NodeJobs(L("core/nodejobs", e => !string.Equals(r.Q("getNotCompleted"), "true", StringComparison.OrdinalIgnoreCase) || e["FactEndDate"] == null || e["FactEndDate"].Type == JTokenType.Null)));
        R("GET Core/NodeJobs/{id}", r => Find("core/nodejobs", r.Id()) ?? NodeJobs(L("core/nodejobs", Eq("Id", r.P["id"]))));
        R("GET Core/NodeJobs/Incident/{incidentId}", r => NodeJobs(L("core/nodejobs", Eq("IncidentId", r.P["incidentId"]))));
        R("PUT Core/NodeJobs/{id}/State", r => _s.Patch("core/nodejobs", r.Id(), r.B) == null ? NotFound("core/nodejobs", r.Id()) : null);
        R("POST Core/Comments/NodeJob/{nodeJobId}", r => Find("core/nodejobs", r.Id("nodeJobId"))
            ?? Saved(Create(r, "core/comments", O("NodeJobId", r.Id("nodeJobId"), "AccountId", r.Session.AccountId, "Date", DateTime.UtcNow))));
        R("GET Core/Comments/NodeJob/{nodeJobId}", r => O("Comments", L("core/comments", Eq("NodeJobId", r.P["nodeJobId"])), "Accounts", L("admin/accounts")));
        R("POST Core/NodeFiles/Node/{nodeId}", UploadFile);
        R("GET Core/NodeFiles/Node/{nodeId}", r => NodeFiles(r.P["nodeId"]));
        R("POST Core/NodeFiles/Copy/{fileId}", r => { var f = _s.Find("core/nodefiles", r.Id("fileId")); if (f == null) { return NotFound("core/nodefiles", r.Id("fileId")); }
            if (Find("core/nodes", (int)r.Body) is Fail fail) { return fail; }
            _s.Add("core/nodefiles", O("NodeId", r.Body, "PublicFile", f["PublicFile"], "IsShared", f["IsShared"], "FileId", f["FileId"], "File", f["File"])); return null; });

        // Данные точек учета.
        R("PUT Data/MeasurePoints/{id}", r => Find("core/measurepoints", r.Id()) ?? SaveConsumption(r.Id(), r.B["Consumption"], r) ?? SaveTotals(r.Id(), r.B["Totals"], r));
        R("PUT Data/MeasurePoints/{id}/Consumption", r => Find("core/measurepoints", r.Id()) ?? SaveConsumption(r.Id(), r.B["Data"], r));
        R("PUT Data/MeasurePoints/{id}/Consumption/CurrentArchive", r => Find("core/measurepoints", r.Id()) ?? SaveConsumption(r.Id(), r.B["Data"], r, 4));
        R("PUT Data/MeasurePoints/{id}/Consumption/Get", GetConsumption);
        R("PUT Data/MeasurePoints/{id}/Consumption/Delete/{dataType}", r => DeleteDated("data/" + r.Id() + "/" + DataType(r.P["dataType"]), r.A));
        R("PUT Data/MeasurePoints/{id}/Totals", r => Find("core/measurepoints", r.Id()) ?? SaveTotals(r.Id(), r.B["TotalsRecordObjects"], r));
        R("PUT Data/MeasurePoints/{id}/Totals/Get", r => Find("core/measurepoints", r.Id())
            ?? O("Totals", InPeriod(_s.Dated("data/" + r.Id() + "/512"), (DateTime)r.B["StartDate"], (DateTime)r.B["EndDate"]), "DataParametersUnit", new JArray()));
        R("PUT Data/MeasurePoints/{id}/Totals/Get/{start}/{end}", r => Find("core/measurepoints", r.Id())
            ?? O("Totals", InPeriod(_s.Dated("data/" + r.Id() + "/512"), r.Date("start"), r.Date("end")), "DataParametersUnit", new JArray()));
        R("PUT Data/MeasurePoints/{id}/Totals/Delete", r => DeleteDated("data/" + r.Id() + "/512", r.A));
        R("PUT Data/Counters/{id}/totals", r => Find("core/equipment", r.Id()) ?? Append("data/counters/" + r.Id(),
            O("Date", (DateTime?)r.B["DateTime"] ?? DateTime.UtcNow, "Value1", r.B["Value1"], "Value2", r.B["Value2"], "IsTrustedValue", true)));
        R("GET Data/Counters/{id}/totals/{start}/{end}", r => Find("core/equipment", r.Id()) ?? O("Totals", new JArray(((_s.Value("data/counters/" + r.Id()) as JArray) ?? new JArray())
            .Where(t => (DateTime)t["Date"] >= r.Date("start") && (DateTime)t["Date"] <= r.Date("end")).OrderBy(t => (DateTime)t["Date"])
            .GroupBy(t => ((DateTime)t["Date"]).ToString("yyyy-MM", CultureInfo.InvariantCulture)).Select(g => O("StartTotals", g.First(), "EndTotals", g.Last())))));
        R("GET Data/LastData/MeasurePoint/{id}", r => Find("core/measurepoints", r.Id()) ?? O("LastData", new JArray(LastData(r.Id()))));
        R("GET Data/LastData/MeasurePoint/{id}/Info", r => Find("core/measurepoints", r.Id()) ?? O("Archives", new JObject(DataTypes.Select(t => (t.Key, Records: InPeriod(_s.Dated("data/" + r.Id() + "/" + t.Value), DateTime.MinValue, DateTime.MaxValue)))
            .Where(x => x.Records.Count > 0).Select(x => new JProperty(x.Key, O("FirstDate", x.Records.First()["DateTime"], "LastDate", x.Records.Last()["DateTime"]))))));
        R("GET Data/LastData", r => O("LastData", new JArray(r.Qs("id").Select(int.Parse).Where(id => _s.Find("core/measurepoints", id) != null).Select(LastData))));
        R("GET Data/LastData/House/{houseId}", r => O("LastData", new JArray(L("core/measurepoints", e => RoomsOf(r.P["houseId"]).Contains(e["RoomId"]?.ToString() ?? "")).Select(e => LastData((int)e["Id"])))));
        R("GET Data/DataStatus/MeasurePoint/{id}/{start}/{end}", r => { int types = (r.Q("dataTypes") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Sum(t => DataType(t.Trim()));
            JArray Of(int type) => (types & type) == 0 ? new JArray() : new JArray(Runs(Marks(r.Id(), type, r.Date("start"), r.Date("end"))).Select(p => O("MeasurePointId", r.Id(), "DataType", type,
                "StartDate", TimeMark(r.Date("start"), type, p.Start), "EndDate", TimeMark(r.Date("start"), type, p.End), "DataStatus", p.Valid ? "Valid" : "None")));
            return O("MonthDataStatus", Of(32), "DayDataStatus", Of(64), "HourDataStatus", Of(128)); });
        R("GET Data/DataStatus/House/{houseId}/{dataType}/{start}/{end}", r => DataStatus(r, e => RoomsOf(r.P["houseId"]).Contains(e["RoomId"]?.ToString() ?? "")));
        R("GET Data/DataStatus/{dataType}/{start}/{end}", r => { var group = r.Q("nodeGroupId");
            var members = group == null ? null : Members(_s.Find("core/nodegroups", int.Parse(group)) ?? new JObject())["Members"].Select(x => x.ToString()).ToHashSet();
            return DataStatus(r, e => members == null || members.Contains(e["NodeId"]?.ToString() ?? "")); });
        R("PUT Data/MeasurePointElectricPower/{id}", r => { if (Find("core/measurepoints", r.Id()) is Fail f) { return f; } Save("data/" + r.Id() + "/256", r.A, r); return null; });
        R("PUT Data/MeasurePointElectricPower/{id}/Delete", r => DeleteDated("data/" + r.Id() + "/256", r.A));
        R("GET Data/MeasurePointElectricPower/{id}/{start}/{end}", r => Find("core/measurepoints", r.Id()) ?? Power(r.Id(), r.Date("start"), r.Date("end"), r.Q("dataKind"), r.Q("averaging")));
        R("GET Data/MeasurePoints/{id}/DeviceErrors/{start}/{end}", r => O("MonthArchive", new JArray(), "DayArchive", new JArray(), "HourArchive", new JArray()));
        R("POST Data/Import", r => O("MeasurePointResultList", new JArray(), "EquipmentDataResultList", new JArray()));
        R("POST Data/Import/Preview", r => O("DataCollection", new JArray()));
        R("PUT Data/Export/{start}/{end}", r => O("FileData", "", "FileName", "export.xml"));
        R("PUT Data/Export/All", r => O("FileData", "", "FileName", "export.xml"));
        R("PUT Data/Export/Xml80020/{start}/{end}", Xml80020);
        R("PUT Data/Territories/Weather", r => { foreach (JObject t in r.A) { _s.Add("data/territories/weather", t); } return null; });
        R("GET Data/Territories/Weather", r => new JArray(L("data/territories/weather").GroupBy(t => t["TerritoryId"].ToString()).Select(g =>
            O("Territory", _s.Find("core/territories", int.Parse(g.Key)), "TemperatureValues", new JArray(g.OrderBy(t => (DateTime)t["Date"]))))));
        R("PUT Data/Territories/{id}/Weather/Delete", r => Each(new JArray(L("data/territories/weather", e => Eq("TerritoryId", r.P["id"])(e)
            && r.A.Any(i => (DateTime)e["Date"] >= (DateTime)i["StartDate"] && (DateTime)e["Date"] <= (DateTime)i["EndDate"])).Select(e => e["Id"])), id => { _s.Remove("data/territories/weather", id); return null; }));
        R("POST Data/DeviceConfig", r => { foreach (var v in r.A) { var d = _s.Dated("data/deviceconfig/" + v["EquipmentId"]); lock (d) { d[Key(v["Date"]) + "/" + v["ParamId"]] = v; } } return null; });
        R("GET Data/DeviceConfig/{id}", r => new JArray(DeviceConfig(r.Id()).GroupBy(v => v["ParamId"].ToString()).Select(g => g.Last())));
        R("GET Data/DeviceConfig/{id}/{start}/{end}", r => new JArray(DeviceConfig(r.Id()).Where(v => (DateTime)v["Date"] >= r.Date("start") && (DateTime)v["Date"] <= r.Date("end"))));

        // Происшествия, уведомления, анализ, сводки.
        R("PUT Incidents/{id}/Close", r => { var e = _s.Patch("incidents", r.Id(), O("IsClosed", true, "EndDate", DateTime.UtcNow)); if (e == null) { return NotFound("incidents", r.Id()); }
            _s.Add("incidents/log", O("IncidentId", r.Id(), "Date", DateTime.UtcNow, "Message", "Нештатная ситуация закрыта: " + Login(r.Session), "ShortMessage", "Закрыта", "IncidentType", e["IncidentType"]));
            return null; });
        R("GET Incidents/{id}", r => Find("incidents", r.Id()) ?? O("Incident", _s.Find("incidents", r.Id()), "Log", L("incidents/log", Eq("IncidentId", r.P["id"]))));
        R("GET Incidents/{id}/Data", r => Find("incidents", r.Id()) ?? new JArray());
        R("GET Incidents/Active", r => IncidentViews(L("incidents", Active)));
        R("GET Incidents/Active/NodeGroup/{id}", r => IncidentViews(L("incidents", e => Active(e) && InGroup(r.Id())(e))));
        R("GET Incidents/Active/MeasurePoint/{id}", r => IncidentViews(L("incidents", e => Active(e) && Eq("MeasurePointId", r.P["id"])(e))));
        R("GET Incidents/Active/Node/{id}", r => IncidentViews(L("incidents", e => Active(e) && Eq("NodeId", r.P["id"])(e))));
        R("GET Incidents/{start}/{end}", r => IncidentViews(Period("incidents", "StartDate", r)));
        R("GET Incidents/NodeGroup/{id}/{start}/{end}", r => IncidentViews(Period("incidents", "StartDate", r, InGroup(r.Id()))));
        R("GET Incidents/Log/MeasurePoint/{id}/{start}/{end}", r => { var ids = L("incidents", Eq("MeasurePointId", r.P["id"])).Select(e => e["Id"].ToString()).ToHashSet();
            return Period("incidents/log", "Date", r, e => ids.Contains(e["IncidentId"].ToString())); });
        R("GET Notifications", r => O("Notifications", L("notifications", Eq("AccountId", r.Session.AccountId)), "Incidents", new JArray()));
        R("GET Notifications/{start}/{end}", r => O("Notifications", Period("notifications", "Date", r, Eq("AccountId", r.Session.AccountId)), "Incidents", new JArray()));
        R("GET Notifications/Unread/Count", r => Unread(L("notifications", Eq("AccountId", r.Session.AccountId))));
        R("GET Notifications/Unread/Count/{start}/{end}", r => Unread(Period("notifications", "Date", r, Eq("AccountId", r.Session.AccountId))));
        R("PUT Notifications/Mark", r => { foreach (var n in Notices(r)) { _s.Patch("notifications", (int)n["Id"], O("IsRead", bool.Parse(r.Q("read")))); } return null; });
        R("DELETE Notifications", r => { foreach (var n in Notices(r)) { _s.Remove("notifications", (int)n["Id"]); } return null; });
        R("POST Announcements", r => { var date = DateTime.UtcNow; Store.Entity("announcements", r.B)["DateTime"] = date; int id = Create(r, "announcements");
            foreach (var a in r.B["AccountIds"] ?? new JArray()) { Notice(a, Store.Entity("announcements", r.B)); }
            return Saved(id, "DateTime", date); });
        R("GET Announcements/{id}", r => { var a = _s.Find("announcements", r.Id()); return a == null ? NotFound("announcements", r.Id()) : O("Announcement", a["Announcement"],
            "Accounts", new JArray(_s.Entities("admin/accounts").Where(e => (a["AccountIds"] as JArray)?.Any(x => x.ToString() == e["Id"].ToString()) == true).Select(PublicAccount))); });
        R("GET Analysis/TemperatureChart/{entity}/{id}/{dataType}/{start}/{end}", TemperatureChart);
        R("GET Communal/Houses/{id}/Summary", r => HouseSummary(r.P["id"]));
        R("GET Communal/Rooms/{id}", r => Find("communal/rooms", r.Id()) ?? O("Room", Store.Entity("communal/rooms", _s.Find("communal/rooms", r.Id())), "MeasurePoints", L("core/measurepoints", Eq("RoomId", r.P["id"])),
            "ContractConsumption", new JArray(), "DiagParams", new JArray()));
        R("GET Inventory/Files/{id}/Download", r => Find("inventory/files", r.Id()) ?? O("File", Store.Entity("inventory/files", _s.Find("inventory/files", r.Id())), "DownloadKey", r.P["id"]));
        R("GET Downloads/{key}", r => (object)(_s.Value("downloads/" + r.P["key"]) as JValue)?.Value<byte[]>() ?? new Fail(404, 1000, "Файл не найден"));
        R("GET Inventory/Inspectors", r => O("Inspectors", L("inventory/inspectors"), "Suppliers", L("inventory/suppliers")));
        R("GET Inventory/Inspectors/{id}", r => { var e = _s.Find("inventory/inspectors", r.Id());
            return e == null ? NotFound("inventory/inspectors", r.Id()) : O("Inspector", e, "Supplier", _s.Find("inventory/suppliers", (int?)e["SupplierId"] ?? 0)); });
        R("GET Inventory/Files", r => Files(_ => true));
        R("GET Inventory/Files/{id}", r => Find("inventory/files", r.Id()) ?? Files(Eq("Id", r.P["id"])));
        // Файл, прикрепленный к объектам учета, удаляется только принудительно (force=true), вместе с прикреплениями.
        R("DELETE Inventory/Files/{id}", r => { var links = L("core/nodefiles", Eq("FileId", r.P["id"]));
            if (Find("inventory/files", r.Id()) is Fail fail) { return fail; }
            if (links.Count > 0 && !string.Equals(r.Q("force"), "true", StringComparison.OrdinalIgnoreCase)) { return new Fail(400, 201, "Файл прикреплен к объектам учета."); }
            foreach (var link in links) { _s.Remove("core/nodefiles", (int)link["Id"]); }
            _s.Remove("inventory/files", r.Id()); return null; });
        R("PUT Inventory/Files/{id}", r => !_s.Replace("inventory/files", r.Id(), (JObject)r.B["File"]) ? NotFound("inventory/files", r.Id())
            : Set("inventory/files/tags/" + r.Id(), new JArray(r.B["Tags"].Select(t => FileTag((string)t)))) ?? Saved(r.Id()));
        R("GET Inventory/Files/Tags", r => O("Tags", L("inventory/filetags"), "FilesTags",
            new JArray(_s.Entities("inventory/files").SelectMany(f => FileTagIds(f["Id"]).Select(t => O("FileId", f["Id"], "FileTagId", t))))));
        R("GET Inventory/Files/Tags/{id}", r => Find("inventory/files", r.Id()) ?? L("inventory/filetags", t => FileTagIds(r.Id()).Any(x => x.ToString() == t["Id"].ToString())));
        R("GET Poll/SummaryCurrentsMonitor/{profileId}", r => O("MeasurePointParameters", new JArray(((_s.Value("poll/summarycurrentsmonitor/" + r.P["profileId"]) as JObject)?["MeasurePointIds"] as JArray ?? new JArray())
            .Select(id => Store.Entity("core/measurepoints", _s.Find("core/measurepoints", (int)id))).Where(m => m != null).Select(m => O("MeasurePoint", m))),
            "MaxTimeDiff", (_s.Value("admin/systemparameters") as JObject)?["SystemParameters"]?["Poll"]?["PollMaxTimeDiff"] ?? 0));
        R("PUT Poll/SummaryCurrentsMonitor/{profileId}", r => Set("poll/summarycurrentsmonitor/" + r.P["profileId"], r.Body));
        R("POST Poll/SummaryCurrentsMonitor/{profileId}/Start", r => Set("poll/summarycurrentsmonitor/status", O("IsActive", true, "CurrentProfileId", r.Id("profileId"))));
        R("POST Poll/SummaryCurrentsMonitor/Stop", r => Set("poll/summarycurrentsmonitor/status", O("IsActive", false, "CurrentProfileId", 0)));
        R("GET Poll/SummaryCurrentsMonitor/Status", r => _s.Value("poll/summarycurrentsmonitor/status") ?? O("IsActive", false, "CurrentProfileId", 0));

        // Опрос: сеансы, порты, задания, служебные команды служб опроса.
        R("GET Poll/PollSessions/{start}/{end}", r => Period("poll/pollsessions", "StartDateTime", r));
        R("GET Poll/PollSessions/MeasurePoint/{id}/{start}/{end}", r => Period("poll/pollsessions", "StartDateTime", r,
            Eq("NodeId", Store.Entity("core/measurepoints", _s.Find("core/measurepoints", r.Id()))?["NodeId"])));
        R("GET Poll/PollSessions/Equipment/{id}/{start}/{end}", r => Period("poll/pollsessions", "StartDateTime", r, Eq("CommEquipmentId", r.P["id"])));
        R("GET Poll/PollSessions/PollPort/{id}", r => L("poll/pollsessions", Eq("PollPortId", r.P["id"])));
        R("GET Poll/PollSessions/Task/{id}", r => L("poll/pollsessions", Eq("TaskId", r.P["id"])));
        R("GET Poll/PollSessions/{id}/Log", r => Find("poll/pollsessions", r.Id()) ?? _s.Value("poll/pollsessions/log/" + r.Id()) ?? new JArray());
        R("GET Poll/PollTasks", r => new JArray(_s.Records("poll/polltasks")));
        R("GET Poll/PollTasks/MeasurePoint/{measurePointId}", r => new JArray(_s.Records("poll/polltasks").Where(t => PollsMeasurePoint(t, r.P["measurePointId"]))));
        R("GET Poll/PollTasks/Node/{nodeId}", r => new JArray(_s.Records("poll/polltasks").Where(t => (t["Nodes"] as JArray)?.Any(x => x.ToString() == r.P["nodeId"]) == true)));
        R("POST Core/MeasurePoints/{id}/AutoPoll", SetAutoPoll);
        R("POST Poll/PollTasks/{id}/Start", r => StartPoll(r, r.Id()));
        R("POST Poll/PollTasks/{id}/Stop", r => Find("poll/polltasks", r.Id()));
        R("GET Poll/PollPorts", r => new JArray(L("poll/pollports", e => r.Q("linkType") == null || Eq("CommLinkType", CommLinks.GetValueOrDefault(r.Q("linkType"), -1))(e)).Select(PollPortView)));
        R("GET Poll/PollPorts/{id}", r => Find("poll/pollports", r.Id()) ?? PollPortView(_s.Find("poll/pollports", r.Id())));
        R("GET Poll/PollPorts/Statistics", r => new JArray());
        R("GET Poll/PollPorts/Status", r => new JObject());
        R("GET Poll/PollPorts/{id}/Statistics/{start}/{end}", r => O("Statistics", new JArray(), "PollSessions", Period("poll/pollsessions", "StartDateTime", r, Eq("PollPortId", r.P["id"])), "Nodes", new JArray()));
        R("GET Poll/EquipmentPollStatistics", r => EquipmentPollStatistics());
        R("POST Poll/ServiceCommands/Authorize", r => O("ErrorCode", 0, "ErrorMessage", null, "Data", null));
        R("POST Poll/ServiceCommands/Online", SetOnline);
        R("POST Poll/ServiceCommands/PollSessions/{pollSessionId}/Currents", r => Find("poll/pollsessions", r.Id("pollSessionId")) ?? PollData(r.B["Consumption"], 4, r) ?? PollData(r.B["Totals"], 512, r));
        R("POST Poll/ServiceCommands/PollSessions/{pollSessionId}/Close", r => _s.Patch("poll/pollsessions", r.Id("pollSessionId"), O("ResultCode", r.B["ResultCode"], "EndDateTime", DateTime.UtcNow)) == null
            ? NotFound("poll/pollsessions", r.Id("pollSessionId")) : null);
        R("POST Poll/ServiceCommands/PollMessages", r => { foreach (JObject m in r.A) { PollLog((int)m["PollSessionId"], m); } return null; });
        R("POST Poll/ServiceCommands/Events/DeviceDateTime", DeviceDateTime);
        R("POST Poll/ServiceCommands/IotData", r => { _s.Add("poll/servicecommands/iotdata", r.B); return 0; });
        R("POST Poll/ServiceCommands/MyPollPorts", MyPollPorts);
        R("POST Poll/ServiceCommands/PollPorts/{portId}/Activate", r => _s.Patch("poll/pollports", r.Id("portId"), O("IsActivated", true)) == null ? NotFound("poll/pollports", r.Id("portId")) : null);
        R("POST Poll/ServiceCommands/PollPorts/{portId}/Deactivate", r => _s.Patch("poll/pollports", r.Id("portId"), O("IsActivated", false)) == null ? NotFound("poll/pollports", r.Id("portId")) : null);
        R("PUT Poll/ServiceCommands/Online/{gprsClientId}", r => Set("poll/servicecommands/online/" + r.P["gprsClientId"], r.Body));

        // Отчеты и задания рассылки отчетов.
        R("PUT Reporting/Reports", r => L("reporting/reports", e => (r.A.Count == 0 || r.A.Any(x => x.ToString() == e["Id"].ToString())) && ReportFilter(r, "Entity")(e)));
        R("GET Reporting/ReportTemplates", r => L("reporting/reporttemplates", ReportFilter(r, "ReportEntity")));
        R("POST Reporting/ReportTemplates", r => { int id = Create(r, "reporting/reporttemplates"); return Saved(id, "ReportTemplate", r.B); });
        R("PUT Reporting/ReportTemplates/New", r => { var t = r.B; t["Id"] = 0; return t; });
        R("GET Reporting/ReportTemplates/{id}/Usage", r => Find("reporting/reporttemplates", r.Id()) ?? new JArray(_s.Entities("core/nodes").SelectMany(n => NodeReports(n)
            .Where(x => x["Template"]["Id"].ToString() == r.P["id"]).Select(x => O("ObjectId", n["Id"], "ObjectTitle", n["Title"], "ObjectAddress", n["Address"],
                "CustomerTitle", Store.Entity("inventory/customers", _s.Find("inventory/customers", (int?)n["CustomerId"] ?? 0))?["Title"], "ReportTitle", x["Report"]["Title"])))));
        R("POST Reporting/ReportParameters/{reportId}/{propertyId}", r => Find("reporting/reports", r.Id("reportId")) ?? SaveReportParameter(r, true));
        R("PUT Reporting/ReportParameters/{reportId}/{propertyId}", r => SaveReportParameter(r, false));
        R("GET Reporting/ReportParameters/{reportId}/Id/{propertyId}", r => (object)ReportParameter(r.P["reportId"], r.P["propertyId"]) ?? NoReportParameter);
        R("GET Reporting/ReportParameters/{reportId}/Name/{name}", r => (object)ReportParameter(r.P["reportId"],
            _s.Entities("reporting/reportparameterproperties").FirstOrDefault(Eq("ParameterName", r.P["name"]))?["Id"]?.ToString()) ?? NoReportParameter);
        R("DELETE Reporting/ReportParameters/{reportId}/Id/{propertyId}", r => ReportParameter(r.P["reportId"], r.P["propertyId"]) is JObject e
            && _s.Remove("reporting/reportparameters", (int)e["Id"]) ? null : NoReportParameter);
        R("PUT Reporting/ReportTemplates/{id}", r => _s.Replace("reporting/reporttemplates", r.Id(), r.B) ? Saved(r.Id(), "ReportTemplate", r.B) : NotFound("reporting/reporttemplates", r.Id()));
        R("GET Tasks/AutoReportingTasks", r => new JArray(_s.Records("tasks/autoreportingtasks").Select(t => O("Task", t["Task"], "Report", TaskReport(t)))));
        R("GET Tasks/AutoReportingTasks/{id}", r => { var t = _s.Find("tasks/autoreportingtasks", r.Id());
            return t == null ? NotFound("tasks/autoreportingtasks", r.Id()) : O("Task", t["Task"], "Report", TaskReport(t), "Nodes", L("core/nodes", e => (t["NodeIds"] as JArray)?.Any(x => x.ToString() == e["Id"].ToString()) == true),
                "EmailAccounts", new JArray(), "TelegramAccounts", new JArray(), "NodeGroups", new JArray()); });
    }

    private void R(string spec, Func<Req, object> handler)
    {
        var parts = spec.Split(' ', 2);
        _routes.Add((parts[0], parts[1].Split('/'), handler));
    }

    private static string Rel(string path)
    {
        path = path.Trim('/');
        foreach (var prefix in new[] { "api/v0.1/", "api/v1/" })
        {
            if (path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) { return path.Substring(prefix.Length); }
        }
        return path.Equals("api/v0.1", StringComparison.OrdinalIgnoreCase) ? "" : null;
    }

    /// <summary>Проверяет маркер (заголовок Authorization: Bearer или access_token хаба); без маркера доступны только вход и сведения о сервере.</summary>
    public async Task AuthorizeAsync(HttpContext ctx, Func<Task> next)
    {
        string token = null;
        var header = ctx.Request.Headers.Authorization.ToString();
        if (header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) { token = header.Substring(7).Trim(); }
        token ??= ctx.Request.Query["access_token"].FirstOrDefault();
        var rel = Rel(ctx.Request.Path.Value ?? "") ?? "";
        bool open = rel.Equals("Login", StringComparison.OrdinalIgnoreCase) || rel.Equals("Login/Domain", StringComparison.OrdinalIgnoreCase)
            || rel.Equals("ServerInfo", StringComparison.OrdinalIgnoreCase) || rel.StartsWith("LoginRecovery/", StringComparison.OrdinalIgnoreCase);
        if (token != null && _s.Sessions.ContainsKey(token)) { ctx.Items["token"] = token; }
        else if (!open) { await WriteAsync(ctx, new Fail(401, 6, "Не удалось восстановить сеанс. Войдите в систему заново")); return; }
        await next();
    }

    /// <summary>Обрабатывает запрос REST: маршрут из таблицы или общее хранилище.</summary>
    public async Task HandleAsync(HttpContext ctx)
    {
        var rel = Rel(ctx.Request.Path.Value ?? "");
        if (rel == null) { await WriteAsync(ctx, new Fail(404, 1000, "Неизвестный адрес " + ctx.Request.Path)); return; }
        var r = new Req { Http = ctx, Method = ctx.Request.Method, Seg = rel.Split('/', StringSplitOptions.RemoveEmptyEntries) };
        if (ctx.Items["token"] is string token) { _s.Sessions.TryGetValue(token, out r.Session); }
        if (ctx.Request.ContentType?.StartsWith("application/json", StringComparison.OrdinalIgnoreCase) == true)
        {
            var text = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
            r.Body = string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text);
        }
        if (r.Method != "GET" && r.Session != null)
        {
            _s.Add("admin/systemlog", O("DateTime", DateTime.UtcNow, "Importance", 4, "Message", Login(r.Session) + ": " + r.Method + " " + rel + ctx.Request.QueryString));
        }
        object result;
        try { result = (Match(r) ?? Generic)(r); }
        catch (Exception ex) when (ex is FormatException || ex is KeyNotFoundException || ex is InvalidCastException || ex is ArgumentException)
        {
            result = new Fail(400, 1, "Неверный запрос: " + ex.Message);
        }
        await WriteAsync(ctx, result);
    }

    /// <summary>Ищет маршрут таблицы ({id} и {...Id} - только числа); из подходящих берется тот, у которого больше постоянных сегментов.</summary>
    private Func<Req, object> Match(Req r)
    {
        Func<Req, object> best = null;
        int bestLiterals = -1;
        foreach (var (method, pattern, handler) in _routes)
        {
            if (method != r.Method || pattern.Length != r.Seg.Length) { continue; }
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int literals = 0;
            bool ok = true;
            for (int i = 0; i < pattern.Length && ok; i++)
            {
                if (pattern[i].StartsWith('{'))
                {
                    var name = pattern[i].Trim('{', '}');
                    ok = !(name == "id" || name.EndsWith("Id")) || name == "gprsClientId" || int.TryParse(r.Seg[i], out _);
                    values[name] = r.Seg[i];
                }
                else { ok = pattern[i].Equals(r.Seg[i], StringComparison.OrdinalIgnoreCase); literals++; }
            }
            if (ok && literals > bestLiterals) { best = handler; bestLiterals = literals; r.P = values; }
        }
        return best;
    }

    /// <summary>
    /// Общее хранилище для путей вне таблицы: Вид (без чисел) - GET список (?id= фильтрует), POST создание, PUT значение;
    /// Вид/id - GET, PUT, DELETE сущности (404, если ее нет). Прочие пути записываются и получают пустой ответ.
    /// </summary>
    private object Generic(Req r)
    {
        int last = r.Seg.Length - 1;
        bool hasId = last > 0 && int.TryParse(r.Seg[last], out _);
        if (r.Seg.Take(hasId ? last : last + 1).Any(x => int.TryParse(x, out _)) || r.Seg.Length == 0)
        {
            return r.Method == "GET" ? new JArray() : null;
        }
        var kind = string.Join("/", r.Seg.Take(hasId ? last : last + 1)).ToLowerInvariant();
        if (hasId)
        {
            int id = int.Parse(r.Seg[last]);
            switch (r.Method)
            {
                case "GET": return (object)Store.Entity(kind, _s.Find(kind, id)) ?? NotFound(kind, id);
                case "PUT": return _s.Replace(kind, id, r.B) ? Saved(id) : NotFound(kind, id);
                case "DELETE": return _s.Remove(kind, id) ? null : NotFound(kind, id);
                default: return null;
            }
        }
        switch (r.Method)
        {
            case "GET": return _s.Value(kind) ?? L(kind, r.Qs("id").Length == 0 ? null : e => r.Qs("id").Contains(e["Id"]?.ToString()));
            case "POST": return Saved(Create(r, kind));
            case "PUT": return Set(kind, r.Body);
            default: return null;
        }
    }

    private static async Task WriteAsync(HttpContext ctx, object result)
    {
        if (result is Fail f)
        {
            ctx.Response.StatusCode = f.Status;
            ctx.Response.Headers["X-Rallatro-Has-extended-error"] = "true";
            result = O("ErrorCode", f.Code, "ErrorMessage", f.Message, "Data", null);
        }
        if (result == null) { return; }
        if (result is byte[] bytes)
        {
            ctx.Response.ContentType = "application/octet-stream";
            await ctx.Response.Body.WriteAsync(bytes);
            return;
        }
        ctx.Response.ContentType = "application/json; charset=utf-8";
        await ctx.Response.WriteAsync(JToken.FromObject(result).ToString(Formatting.None));
    }

    // ---- Помощники ----

    private static JObject O(params object[] pairs)
    {
        var o = new JObject();
        for (int i = 0; i < pairs.Length; i += 2) { o[(string)pairs[i]] = pairs[i + 1] == null ? JValue.CreateNull() : JToken.FromObject(pairs[i + 1]); }
        return o;
    }

    private static Func<JObject, bool> Eq(string field, object value) => e => value != null && string.Equals(e[field]?.ToString(), value.ToString(), StringComparison.OrdinalIgnoreCase);

    private JArray L(string kind, Func<JObject, bool> filter = null) => new(_s.Entities(kind).Where(filter ?? (_ => true)));

    private JArray Period(string kind, string field, Req r, Func<JObject, bool> filter = null)
    {
        DateTime start = r.Date("start"), end = r.Date("end");
        return L(kind, e => (filter == null || filter(e)) && e[field] != null && e[field].Type != JTokenType.Null && (DateTime)e[field] >= start && (DateTime)e[field] <= end);
    }

    private static Fail NotFound(string kind, int id) => new(404, 1000, "Объект не найден: " + kind + "/" + id);

    private object Find(string kind, int id) => _s.Find(kind, id) == null ? NotFound(kind, id) : null;

    private static JObject Saved(int id, params object[] more) => O(new object[] { "Id", id, "DateTime", DateTime.UtcNow }.Concat(more).ToArray());

    private int Create(Req r, string kind, JObject fill = null)
    {
        var record = r.B;
        if (fill != null) { Store.Entity(kind, record).Merge(fill); }
        return _s.Add(kind, record);
    }

    private object Set(string key, JToken value) { _s.SetValue(key, value); return null; }

    private object Append(string key, JToken value)
    {
        lock (this) { _s.SetValue(key, new JArray(((_s.Value(key) as JArray) ?? new JArray()).Append(value))); }
        return null;
    }

    private static object Each(JToken ids, Func<int, JObject> action)
    {
        foreach (var id in ids ?? new JArray()) { action((int)id); }
        return null;
    }

    private static short LocalOffset() => (short)TimeZoneInfo.Local.BaseUtcOffset.TotalHours;

    private JObject Account(string login) => _s.Records("admin/accounts").FirstOrDefault(a => string.Equals((string)a["Account"]?["Login"], login, StringComparison.OrdinalIgnoreCase));

    private string Login(Session session) => (string)_s.Find("admin/accounts", session.AccountId)?["Account"]?["Login"] ?? "?";

    private object Login(Req r)
    {
        var a = Account((string)r.B["Login"]);
        if (a == null) { return new Fail(401, 2, "Учетная запись не существует"); }
        if ((string)a["Password"] != (string)r.B["Password"]) { return new Fail(401, 3, "Имя входа или пароль указаны неверно"); }
        var s = new Session { Token = Guid.NewGuid().ToString("N"), AccountId = (int)a["Account"]["Id"], Application = (string)r.B["Application"] };
        _s.Sessions[s.Token] = s;
        _s.Add("admin/accountlog", O("Date", DateTime.UtcNow, "AccountId", s.AccountId, "Application", s.Application, "Login", a["Account"]["Login"],
            "DisplayName", a["Account"]["DisplayName"], "Importance", 4, "Message", "Вход в систему"));
        return O("OneTimePasswordRequired", false, "Token", s.Token, "TokenExpiration", DateTime.UtcNow.AddDays(1));
    }

    /// <summary>
    /// Параметры системы: сохраненные разделы, недостающие - пустые (значения по умолчанию), как у сервера с новой базой.
    /// Изменение (changes) заменяет только присланные разделы: SDK шлет лишь измененные.
    /// </summary>
    private JObject SystemParameters(JObject changes)
    {
        lock (this)
        {
            var all = _s.Value("admin/systemparameters") as JObject ?? new JObject();
            var sections = all["SystemParameters"] as JObject ?? new JObject();
            foreach (var p in (changes?["SystemParameters"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                if (p.Value.Type != JTokenType.Null) { sections[p.Name] = p.Value; }
            }
            foreach (var name in new[] { "BackupDatabase", "Calculation", "DatabaseMaintenance", "Diag", "GsmModem", "Log", "Messaging", "Notification", "Other",
                "Poll", "Update", "Security", "BadValuesThreshold", "Gui", "DefaultDisplayUnits", "DefaultMeasurePointParameters", "DefaultNodeParameters", "Server" })
            {
                if (sections[name] is not JObject) { sections[name] = new JObject(); }
            }
            var paths = new List<string> { "DatabaseMaintenance/ConsumptionData", "DatabaseMaintenance/TotalsData", "Log/SystemLog", "Messaging/SmsGate", "Diag/IncidentsLifeTime",
                "BadValuesThreshold/SystemsBadValuesThresholds/ElectricityBadValuesThreshold/ElectricityQualityBadValuesThresholds[]" };
            foreach (var system in new[] { "Steam", "Heat", "Control", "HotWater", "ColdWater", "Sewage", "Gas", "Electricity" })
            {
                paths.Add("BadValuesThreshold/SystemsBadValuesThresholds/" + system + "BadValuesThreshold/ConsumptionBadValuesThresholds[]");
                paths.Add("DefaultDisplayUnits/SupplySystemsDefaultDisplayUnits/SystemsDefaultDisplayUnits/" + system);
            }
            foreach (var path in paths)
            {
                JToken at = sections;
                foreach (var name in path.Split('/'))
                {
                    var key = name.TrimEnd('[', ']');
                    if (at[key] == null || at[key].Type == JTokenType.Null) { at[key] = name.EndsWith("[]") ? new JArray() : new JObject(); }
                    at = at[key];
                }
            }
            all["SystemParameters"] = sections;
            foreach (var (name, empty) in new (string, JToken)[] { ("DefaultNodeDiagParameters", new JArray()), ("DefaultMeasurePointDiagParameters", new JObject()) })
            {
                if (changes?[name] != null && changes[name].Type != JTokenType.Null) { all[name] = changes[name]; }
                else if (all[name] == null || all[name].Type == JTokenType.Null) { all[name] = empty; }
            }
            _s.SetValue("admin/systemparameters", all);
            return all;
        }
    }

    /// <summary>Завершает все сеансы учетной записи: маркеры удаляются, соединениям хаба уходит Disconnected(ByAdmin).</summary>
    private void Kick(int accountId)
    {
        foreach (var s in _s.Sessions.Values.Where(x => x.AccountId == accountId).ToList()) { _s.Sessions.TryRemove(s.Token, out _); }
        foreach (var c in _s.Connections.Where(x => x.Value.Session.AccountId == accountId))
        {
            _ = _s.Hub.Clients.Client(c.Key).SendAsync("Disconnected", "ByAdmin");
        }
    }

    /// <summary>Запрос восстановления пароля: настоящий сервер шлет письмо с маркером; здесь письмо попадает в журнал сообщений.</summary>
    private object RecoveryRequest(Req r)
    {
        var a = Account(r.P["login"]);
        if (a == null) { return new Fail(404, 2, "Учетная запись не существует"); }
        var token = Guid.NewGuid().ToString("N");
        _s.SetValue("recovery/" + token, (string)a["Account"]["Login"]);
        _s.Add("admin/messages", O("Date", DateTime.UtcNow, "SendScheduleDate", DateTime.UtcNow, "RecipientName", a["Account"]["DisplayName"],
            "RecipientAddress", a["Account"]["EMail"], "Subject", "Восстановление пароля", "Message", token));
        return null;
    }

    /// <summary>Номер объекта учета (точки учета): присланный или, если он не задан, равный идентификатору.</summary>
    private int Number(string kind, string field, int id)
    {
        var e = Store.Entity(kind, _s.Find(kind, id));
        if (e[field]?.Type != JTokenType.Integer || (int)e[field] <= 0) { e[field] = id; }
        return (int)e[field];
    }

    private JObject Members(JObject record) => O("NodeGroup", Store.Entity("core/nodegroups", record), "Members", record["Nodes"] ?? new JArray());

    /// <summary>Вносит объект учета в группы из запроса (NodeGroups) и убирает из прочих.</summary>
    private void SetGroups(int nodeId, JToken groups)
    {
        if (groups is not JArray ids) { return; }
        foreach (var g in _s.Records("core/nodegroups"))
        {
            var members = (g["Nodes"] as JArray)?.Select(x => (int)x).Where(x => x != nodeId).ToList() ?? new List<int>();
            if (ids.Any(x => (int)x == (int)Store.Entity("core/nodegroups", g)["Id"])) { members.Add(nodeId); }
            g["Nodes"] = new JArray(members);
        }
    }

    /// <summary>Идентификаторы из запроса: ?id=1&amp;id=2, массив в теле или поле Id тела.</summary>
    private static string[] Ids(Req r) => r.Qs("id").Length > 0 ? r.Qs("id") : ((r.Body as JArray) ?? r.B["Id"] as JArray)?.Select(x => x.ToString()).ToArray() ?? Array.Empty<string>();

    /// <summary>Объект учета со связанными данными (GetNodeResponse).</summary>
    private object Node(JObject node)
    {
        if (node == null) { return null; }
        var id = node["Id"].ToString();
        return O("Node", node, "MeasurePoints", L("core/measurepoints", Eq("NodeId", id)), "NodeGroupResponseParameters",
            new JArray(_s.Records("core/nodegroups").Where(g => (g["Nodes"] as JArray)?.Any(x => x.ToString() == id) == true).Select(Members)),
            "Equipment", L("core/equipment", OnNode(id)), "EquipmentModels", L("core/equipmentmodels"), "PollConnections", _s.Value("core/equipment/connections/" + id) ?? new JArray(),
            "Rooms", new JArray(), "RoomsMeasurePoints", new JArray(), "Signaling", new JArray(), "NodeSuppliers", new JArray(), "Suppliers", new JObject(), "DiagParams", new JArray(),
            "NodeReports", NodeReports(node), "BalanceFormulas", new JArray(), "NodeAttributes", new JArray(), "ContractTemperature", _s.Find("core/nodes", (int)node["Id"])?["ContractTemperature"] as JObject ?? new JObject(),
            "Territory", Store.Entity("core/territories", _s.Find("core/territories", (int?)node["TerritoryId"] ?? 0)));
    }

    /// <summary>
    /// Отчеты объекта учета: выбранные для него шаблоны (NodeReports при сохранении объекта), для прочих отчетов - их шаблон по умолчанию.
    /// </summary>
    private JArray NodeReports(JObject node)
    {
        var chosen = (node["NodeReports"] as JArray ?? new JArray()).OfType<JObject>().ToDictionary(x => x["ReportId"].ToString(), x => x["ReportTemplateId"]);
        return new JArray(_s.Entities("reporting/reports").Select(report => (report, template: chosen.TryGetValue(report["Id"].ToString(), out var t) ? t : report["ReportTemplateId"]))
            .Where(x => x.template != null && x.template.Type != JTokenType.Null)
            .Select(x => O("Report", ReportWithParameters(x.report), "Template", Store.Entity("reporting/reporttemplates", _s.Find("reporting/reporttemplates", (int)x.template))))
            .Where(x => x["Template"].Type != JTokenType.Null));
    }

    /// <summary>Отчет с его сохраненными параметрами (ReportParameters).</summary>
    private JObject ReportWithParameters(JObject report)
    {
        var copy = (JObject)report.DeepClone();
        copy["ReportParameters"] = L("reporting/reportparameters", Eq("ReportId", report["Id"]));
        return copy;
    }

    /// <summary>Отчет, который формирует задание рассылки (ReportingSettings.ReportId).</summary>
    private JObject TaskReport(JObject task) => Store.Entity("reporting/reports", _s.Find("reporting/reports", (int?)task["Task"]?["ReportingSettings"]?["ReportId"] ?? 0));

    /// <summary>Тело сохранения точки учета; прибор, который оно задает (SetDevice, Device.DeviceId), - в DeviceId точки, как его отдает сервер.</summary>
    private static JObject PointWithDevice(Req r)
    {
        if (r.B["SetDevice"]?.Type == JTokenType.Boolean && (bool)r.B["SetDevice"]) { Store.Entity("core/measurepoints", r.B)["DeviceId"] = r.B["Device"]?["DeviceId"] ?? JValue.CreateNull(); }
        return r.B;
    }

    /// <summary>
    /// Точка учета со связанными данными (GetMeasurePointResponseParameters): прибор с его подключениями, привязка к прибору
    /// (каналы, ячейки, адреса) и атрибуты - из сохраненной точки учета, задания автоопроса точки.
    /// </summary>
    private object MeasurePoint(JObject record)
    {
        if (record == null) { return null; }
        var mp = (JObject)Store.Entity("core/measurepoints", record).DeepClone();
        var node = Store.Entity("core/nodes", _s.Find("core/nodes", (int?)mp["NodeId"] ?? 0));
        var link = record["Device"] as JObject ?? new JObject();
        if (Store.Entity("core/equipment", _s.Find("core/equipment", (int?)mp["DeviceId"] ?? 0))?.DeepClone() is JObject device)
        {
            if (device["PollSettings"] is not JObject poll) { device["PollSettings"] = poll = new JObject(); }
            poll["Connections"] = new JArray(((_s.Value("core/equipment/connections/" + mp["NodeId"]) as JArray) ?? new JArray())
                .Where(c => (c["EquipmentIdList"] as JArray)?.Any(x => x.ToString() == device["Id"].ToString()) == true));
            mp["Device"] = device;
            mp["DeviceEquipmentModel"] = Store.Entity("core/equipmentmodels", _s.Find("core/equipmentmodels", (int?)device["EquipmentModelId"] ?? 0));
        }
        JArray Bound(string name) => new((link[name] as JArray ?? new JArray()).Select(x => { var b = (JObject)x.DeepClone(); b["MeasurePointId"] = mp["Id"]; b["EquipmentId"] = link["DeviceId"]; return b; }));
        var channels = new JArray(new[] { ("SupplyChannelNumber", 1), ("ReturnChannelNumber", 2) }.Where(x => link[x.Item1]?.Type == JTokenType.Integer && (int)link[x.Item1] > 0)
            .Select(x => O("EquipmentId", link["DeviceId"], "HeatLeadIn", link["HeatLeadIn"] ?? 0, "ChannelNumber", link[x.Item1], "Pipe", x.Item2, "MeasurePointId", mp["Id"])));
        return O("MeasurePoint", mp, "Node", node, "Channels", channels, "Cells", Bound("Cells"), "AddressMap", Bound("AddressMap"),
            "PollTaskList", new JArray(_s.Records("poll/polltasks").Where(t => PollsMeasurePoint(t, mp["Id"].ToString())).Select(t => t["PollTask"])),
            "HeatLoss", new JArray(), "AvailableReportTemplates", L("reporting/reporttemplates"), "SensorList", new JArray(), "Reports", new JArray(),
            "ReportsWithAvailableReportTemplates", new JArray(), "PollPorts", L("poll/pollports"), "IsHeatingSeason", node?["IsHeatingSeason"] ?? false,
            "NodeEquipment", EquipmentList(OnNode(mp["NodeId"])), "Attributes", record["MeasurePointCustomAttributes"] as JArray ?? new JArray());
    }

    private JObject MeasurePoints(Func<JObject, bool> filter) => O("MeasurePoints", L("core/measurepoints", filter), "LastConsumption", new JArray(),
        "Equipment", new JArray(), "EquipmentModels", new JArray(), "Customers", new JArray());

    private JObject EquipmentList(Func<JObject, bool> filter, Req r = null)
    {
        var list = L("core/equipment", e => filter(e) && (r == null || r.Qs("id").Length == 0 || r.Qs("id").Contains(e["Id"].ToString())));
        var ids = list.Select(e => e["Id"].ToString()).ToHashSet();
        return O("List", list, "ModelList", L("core/equipmentmodels"), "Nodes", new JArray(), "NodeEquipment", new JArray(NodeEquipment().Where(x => ids.Contains(x["EquipmentId"].ToString()))));
    }

    /// <summary>
    /// Связи объектов учета с оборудованием (NodeEquipment): объект, для которого оборудование создано (NodeId), и объекты, к которым
    /// общее оборудование привязано изменением объекта учета (BindEquipment).
    /// </summary>
    private JArray NodeEquipment() => new(_s.Entities("core/equipment").Where(e => e["NodeId"]?.Type == JTokenType.Integer).Select(e => O("NodeId", e["NodeId"], "EquipmentId", e["Id"]))
        .Concat(_s.Value("core/nodeequipment") as JArray ?? new JArray()).Distinct(JToken.EqualityComparer));

    /// <summary>Оборудование, привязанное к объекту учета.</summary>
    private Func<JObject, bool> OnNode(object nodeId)
    {
        var ids = NodeEquipment().Where(x => x["NodeId"].ToString() == nodeId?.ToString()).Select(x => x["EquipmentId"].ToString()).ToHashSet();
        return e => ids.Contains(e["Id"].ToString());
    }

    /// <summary>Оборудование объекта учета из запроса изменения объекта (EditNodeEquipmentRequest): список заменяет прежние привязки к нему.</summary>
    private void BindEquipment(int nodeId, JToken equipment)
    {
        if (equipment is not JArray ids) { return; }
        lock (this)
        {
            var links = ((_s.Value("core/nodeequipment") as JArray) ?? new JArray()).Where(x => (int)x["NodeId"] != nodeId);
            _s.SetValue("core/nodeequipment", new JArray(links.Concat(ids.Select(id => O("NodeId", nodeId, "EquipmentId", id)))));
        }
    }

    /// <summary>Модификации модели оборудования из запроса (новым присваиваются идентификаторы) или, если их в запросе нет, сохраненные.</summary>
    private JArray Modifications(JObject model, JObject saved)
    {
        var mods = model["Modifications"] as JArray ?? saved?["Modifications"] as JArray ?? new JArray();
        foreach (var m in mods.OfType<JObject>().Where(m => m["Id"]?.Type != JTokenType.Integer || (int)m["Id"] <= 0)) { m["Id"] = _s.Add("core/equipmentmodifications", (JObject)m.DeepClone()); }
        model["Modifications"] = mods;
        return new JArray(mods.Select(m => m["Id"]));
    }

    /// <summary>
    /// Детальное состояние объекта учета (NodeStateResponseParameters) по сохраненным данным: открытые нештатные ситуации по важности,
    /// дни с последних данных его точек учета, просроченные работы, оборудование с истекшей или истекающей (Notification.CalibrationNotifyDayCount дней) поверкой, точки учета по статусам обслуживания.
    /// </summary>
    private JObject NodeState(JObject node)
    {
        var id = node["Id"].ToString();
        var now = DateTime.UtcNow;
        var incidents = L("incidents", e => Active(e) && Eq("NodeId", id)(e));
        var days = (int?)(_s.Value("admin/systemparameters") as JObject)?["SystemParameters"]?["Notification"]?["CalibrationNotifyDayCount"] ?? 0;
        var lastData = L("core/measurepoints", Eq("NodeId", id)).Select(m => (LastData((int)m["Id"])["Consumption"] as JObject)?["DateTime"]).Where(d => d?.Type == JTokenType.Date).Select(d => (DateTime?)d).Max();
        var calibrations = L("core/equipment", OnNode(id)).Select(e => e["ScheduledCalibrationDate"]).Where(d => d?.Type == JTokenType.Date).Select(d => (DateTime)d).ToList();
        return O("Id", node["Id"], "State", node["State"] ?? 0,
            "WarningIncidentCount", incidents.Count(e => e["Importance"]?.ToString() is "2" or "Warning"),
            "CriticalIncidentCount", incidents.Count(e => e["Importance"]?.ToString() is "4" or "Critical"),
            "LastDataOverdue", lastData == null ? 0 : (int)(now - lastData.Value).TotalDays,
            "OverdueJobCount", L("core/nodejobs", e => Eq("NodeId", id)(e) && e["FactEndDate"]?.Type is null or JTokenType.Null && (DateTime?)e["ScheduledEndDate"] < now).Count,
            "OverdueEquipmentCalibrationCount", calibrations.Count(d => d < now), "DueEquipmentCalibrationCount", calibrations.Count(d => d >= now && d < now.AddDays(days)),
            "MeasurePointServicingStatusStates", new JArray(L("core/measurepoints", Eq("NodeId", id)).GroupBy(m => (int?)m["ServicingStatusId"] ?? 0)
                .Select(g => O("ServicingStatusId", g.Key, "MeasurePointCount", g.Count(), "MeasurePointTitle", g.First()["Title"]))));
    }

    /// <summary>Фильтр отчетов и шаблонов по типу и сущности из строки запроса (имя или число значения; All - любые).</summary>
    private static Func<JObject, bool> ReportFilter(Req r, string entityField) =>
        e => Is(e["ReportType"], r.Q("reportType"), ReportTypes) && Is(e[entityField], r.Q("reportEntity"), ReportEntities);

    private static bool Is(JToken value, string wanted, string[] names)
    {
        string Number(string v) => Array.IndexOf(names, v) is var i and >= 0 ? i.ToString(CultureInfo.InvariantCulture) : v;
        return wanted == null || wanted == "All" || wanted == "255" || Number(value?.ToString()) == Number(wanted);
    }

    private JObject NodeJobs(JArray jobs) => O("NodeJobList", jobs, "AccountList", L("admin/accounts"), "ResolutionList", L("core/nodejobresolutions"), "NodeJobTypeList", L("core/nodejobtypes"),
        "IncidentList", new JArray(), "Nodes", new JObject(), "Metadata", new JArray());

    private static bool Active(JObject incident) => incident["IsClosed"]?.Type != JTokenType.Boolean || !(bool)incident["IsClosed"];

    private HashSet<string> RoomsOf(string houseId) => _s.Entities("communal/rooms").Where(Eq("HouseId", houseId)).Select(x => x["Id"].ToString()).ToHashSet();

    /// <summary>
    /// Запуск опроса: настоящий сервер опрашивает прибор; здесь запуск записывается как сеанс опроса без данных (на порту опроса подключения задания),
    /// и подписчикам журнала опроса уходит его строка.
    /// </summary>
    private object StartPoll(Req r, int taskId)
    {
        var task = _s.Find("poll/polltasks", taskId);
        if (task == null) { return NotFound("poll/polltasks", taskId); }
        var connection = ((_s.Value("core/equipment/connections/" + task["Nodes"]?.FirstOrDefault()) as JArray) ?? new JArray())
            .FirstOrDefault(c => c["Id"]?.ToString() == task["PollTask"]?["PollConnectionId"]?.ToString());
        int id = _s.Add("poll/pollsessions", O("StartDateTime", DateTime.UtcNow, "TaskId", taskId, "NodeId", task["Nodes"]?.FirstOrDefault(),
            "OriginatorAccountId", r.Session.AccountId, "TaskTitle", task["PollTask"]?["Title"] ?? "", "CommLinkType", task["LinkType"] ?? 0, "PollPortId", connection?["PollPortId"]));
        PollLog(id, O("DateTime", DateTime.UtcNow, "Importance", 4, "Message", "Опрос не выполнен: заменитель сервера не опрашивает приборы", "PollSessionId", id));
        return null;
    }

    private static bool PollsMeasurePoint(JObject task, string measurePointId) =>
        (task["PollTask"]?["MeasurePoints"] as JArray)?.Any(m => m["MeasurePointId"]?.ToString() == measurePointId) == true;

    /// <summary>
    /// Настройки автоопроса точки учета (SetMeasurePointAutoPollRequest): настоящий сервер строит по ним задания опроса; здесь каждое расписание
    /// становится заданием опроса точки учета по своему подключению (PollTask с PollTaskMeasurePoint), прежние задания точки удаляются.
    /// </summary>
    private object SetAutoPoll(Req r)
    {
        var mp = Store.Entity("core/measurepoints", _s.Find("core/measurepoints", r.Id()));
        if (mp == null) { return NotFound("core/measurepoints", r.Id()); }
        foreach (var old in _s.Records("poll/polltasks").Where(t => PollsMeasurePoint(t, r.P["id"]))) { _s.Remove("poll/polltasks", (int)old["PollTask"]["Id"]); }
        foreach (var a in r.B["Schedules"] ?? new JArray())
        {
            var schedule = a["TaskSchedule"] as JObject ?? new JObject();
            _s.Add("poll/polltasks", O("PollTask", O("Title", "Автоопрос: " + mp["Title"], "StartDate", DateTime.UtcNow, "EndDate", DateTime.MaxValue,
                "Type", a["IsGprsControllerStartedTask"]?.Type == JTokenType.Boolean && (bool)a["IsGprsControllerStartedTask"] ? 3 : 0, "PollConnectionId", a["PollConnectionId"] ?? 0,
                "MaxAttempts", schedule["MaxAttempts"] ?? 1, "NextAttemptDelay", schedule["NextAttemptDelay"] ?? 0, "AttemptsWindowMinutes", schedule["AttemptsWindowMinutes"],
                "Schedule", schedule["Schedule"] ?? new JObject(), "PollInstantInterval", a["ContinuousCurrentPollInterval"] ?? 0,
                "MeasurePoints", new JArray(O("MeasurePointId", r.Id(), "RequestedDataMask", a["RequestedDataMask"] ?? 0, "PerformTimeCorrection", a["PerformTimeCorrection"] ?? false,
                    "AutoPollStartDate", a["StartAutoPollDate"], "IsDefault", a["IsDefault"] ?? false, "StartIfDefaultFailed", a["StartIfDefaultFailed"] ?? false,
                    "IsContinuous", a["IsContinuous"] ?? false))), "Nodes", new JArray(mp["NodeId"] ?? 0), "LinkType", mp["CommLinkType"] ?? 0));
        }
        return null;
    }

    private object UploadFile(Req r)
    {
        var form = r.Http.Request.ReadFormAsync().GetAwaiter().GetResult();
        var file = form.Files.GetFile("file");
        var bytes = new MemoryStream();
        file?.CopyTo(bytes);
        var stored = O("FileName", form["fileName"].ToString(), "Length", bytes.Length, "CreationTime", DateTime.UtcNow, "LastWriteTime",
            DateTime.TryParse(form["lastWriteTime"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var written) ? written : DateTime.UtcNow);
        int fileId = _s.Add("inventory/files", stored);
        _s.SetValue("downloads/" + fileId, bytes.ToArray());
        var record = O("NodeId", r.Id("nodeId"), "PublicFile", form["isPublic"].ToString() == "true", "IsShared", false, "FileId", fileId, "File", stored,
            "NodeJobId", string.IsNullOrEmpty(form["nodeJobId"]) ? null : int.Parse(form["nodeJobId"]));
        _s.Add("core/nodefiles", record);
        return record;
    }

    // ---- Службы опроса: их порты, журнал сеансов опроса, данные и события сеансов ----

    /// <summary>Порт опроса с его сеансами опроса (PollPortView).</summary>
    private JObject PollPortView(JToken port)
    {
        var sessions = L("poll/pollsessions", Eq("PollPortId", port["Id"]));
        return O("Port", port, "PollPortSessions", sessions, "PollSessionCount", sessions.Count, "ConnectedModemsCount", 0);
    }

    /// <summary>
    /// Порты службы опроса по ее маркеру (GetMyPollPortInfoResponseParameters): служба с маркером запроса (Me), только ее порты
    /// и запрошенный порт (если он не задан - первый из них).
    /// </summary>
    private object MyPollPorts(Req r)
    {
        var me = _s.Entities("poll/pollservices").FirstOrDefault(Eq("Token", (string)r.B["Token"]));
        var ports = L("poll/pollports", e => me != null && Eq("PollServiceId", me["Id"])(e));
        return O("RequestedPortId", r.B["PortId"]?.Type == JTokenType.Integer ? r.B["PortId"] : ports.FirstOrDefault()?["Id"], "PollPortList", ports, "Me", me);
    }

    /// <summary>Строка журнала сеанса опроса (PollSessionLogMessage): хранится в журнале сеанса и уходит подписчикам журнала опроса.</summary>
    private void PollLog(int pollSessionId, JObject message)
    {
        Append("poll/pollsessions/log/" + pollSessionId, message);
        _s.NotifyPollLog(pollSessionId, message);
    }

    /// <summary>
    /// Данные сеанса опроса (MeasurePointPollDataObject): записи каждой точки учета сохраняются как ее данные типа type
    /// (4 - текущие, 512 - итоговые) в форме записей, которые читает SDK.
    /// </summary>
    private object PollData(JToken records, int type, Req r)
    {
        foreach (var g in (records as JArray ?? new JArray()).GroupBy(x => (int)x["MeasurePointId"]))
        {
            Save("data/" + g.Key + "/" + type, new JArray(g.Select(x => O("DateTime", x["Date"], "Values", new JArray((x["Values"] as JArray ?? new JArray())
                .Select(v => O("DataParameter", v["Parameter"], "Value", v["Value"], "IsBad", v["IsBad"] ?? false, "IsReset", v["IsReset"] ?? false)))))), r);
        }
        return null;
    }

    /// <summary>
    /// Время прибора, прочитанное службой опроса (DeviceDateTimeReadEventArgs): подписчикам уходит расхождение часов прибора и сервера
    /// в секундах (NotifyTimeDifferenceParameters) с точками учета, привязанными к этому прибору.
    /// </summary>
    private object DeviceDateTime(Req r)
    {
        var difference = ((DateTime)r.B["DeviceDateTime"]).ToUniversalTime() - DateTime.UtcNow;
        var points = _s.Records("core/measurepoints").Where(m => (m["Device"] as JObject)?["DeviceId"]?.ToString() == r.B["EquipmentId"]?.ToString());
        _s.NotifyTimeDifference((int)r.B["EquipmentId"], O("EquipmentId", r.B["EquipmentId"], "MeasurePointIds", new JArray(points.Select(m => Store.Entity("core/measurepoints", m)["Id"])),
            "TimeDifference", (int)Math.Round(difference.TotalSeconds)));
        return null;
    }

    // ---- Параметры отчетов, формы свойств объекта учета ----

    private static Fail NoReportParameter => new(404, 1000, "Параметр отчета не найден");

    /// <summary>Сохраненный параметр отчета (ReportParameter) по отчету и свойству параметра.</summary>
    private JObject ReportParameter(string reportId, string propertyId) =>
        _s.Entities("reporting/reportparameters").FirstOrDefault(e => Eq("ReportId", reportId)(e) && Eq("ReportParameterPropertyId", propertyId)(e));

    /// <summary>
    /// Сохраняет значение параметра отчета (EditReportParameterRequestParameters): создание (create) добавляет параметр отчета по свойству
    /// или меняет уже сохраненный, изменение меняет сохраненный. Ответ - SaveReportParameterResponseParameters.
    /// </summary>
    private object SaveReportParameter(Req r, bool create)
    {
        var e = ReportParameter(r.P["reportId"], r.P["propertyId"]);
        if (e == null && !create) { return NoReportParameter; }
        if (e == null) { _s.Add("reporting/reportparameters", e = O("ReportId", r.Id("reportId"), "ReportParameterPropertyId", r.Id("propertyId"), "Value", r.B["Value"])); }
        else { e = _s.Patch("reporting/reportparameters", (int)e["Id"], O("Value", r.B["Value"])); }
        return Saved((int)e["Id"], "ReportParameter", e);
    }

    /// <summary>
    /// Данные формы свойств объекта учета (GetNodePropertyFormDataResponseParameters): сохраненный объект (для нового - без него) с его отчетами,
    /// файлами, оборудованием и подключениями; все отчеты, шаблоны и оборудование; значения по умолчанию из параметров системы.
    /// </summary>
    private object NodeForm(int? id)
    {
        var node = id == null ? null : Store.Entity("core/nodes", _s.Find("core/nodes", id.Value));
        if (id != null && node == null) { return NotFound("core/nodes", id.Value); }
        var nodeId = node?["Id"].ToString();
        var system = SystemParameters(null);
        var calculation = system["SystemParameters"]["Calculation"];
        return O("ReportList", L("reporting/reports"), "ReportTemplateList", L("reporting/reporttemplates"), "DefaultDiagParams", system["DefaultNodeDiagParameters"],
            "DefaultColdWaterSummerTemp", calculation["DefaultColdWaterSummerTemp"] ?? 0, "DefaultColdWaterWinterTemp", calculation["DefaultColdWaterWinterTemp"] ?? 0,
            "Node", node, "Files", NodeFiles(nodeId)["Files"], "NodeReports", NodeReports(node ?? new JObject()), "AllEquipment", EquipmentList(_ => true),
            "Equipment", new JArray(L("core/equipment", OnNode(nodeId)).Select(e => e["Id"])), "Connections", _s.Value("core/equipment/connections/" + nodeId) ?? new JArray(),
            "Signaling", new JArray(), "DefaultNodeParameters", system["SystemParameters"]["DefaultNodeParameters"]);
    }

    // ---- Списки и настройки в формах SDK: состояния точек учета, уведомления, группы и общедоступные сведения учетных записей ----

    /// <summary>Имена значений NotificationType (индекс - значение), в которых SDK передает типы уведомлений.</summary>
    private static readonly string[] NotificationTypes = "None NewVersionAvailable UpdateSubscriptionExpired Announcement EquipmentCalibrationRequired NodeJobAssigned".Split(' ');

    /// <summary>Детальные состояния точек учета (MeasurePointStateResponseParameters): состояние, статус обслуживания, дата и тип последних данных.</summary>
    private JArray PointStates(Func<JObject, bool> filter) => new(L("core/measurepoints", filter).Select(e => (e, last: LastData((int)e["Id"])["Consumption"] as JObject))
        .Select(x => O("Id", x.e["Id"], "State", x.e["State"] ?? 0, "ServicingStatusId", x.e["ServicingStatusId"], "LastDataDate", x.last?["DateTime"], "LastDataType", x.last?["DataType"])));

    /// <summary>
    /// Уведомление учетной записи об объявлении (AccountNotification): непрочитанное, с копией объявления (Notification);
    /// идентификатор уведомления - его собственный, по нему уведомление отмечают и удаляют.
    /// </summary>
    private void Notice(JToken accountId, JObject announcement)
    {
        var n = O("AccountId", accountId, "Date", announcement["DateTime"], "IsRead", false, "Notification", announcement.DeepClone());
        int id = _s.Add("notifications", n);
        n["NotificationId"] = id;
        n["Notification"]["Id"] = id;
    }

    /// <summary>Уведомления учетной записи сеанса, выбранные строкой запроса: ?id= (идентификатор уведомления) или ?type= (типы NotificationType).</summary>
    private JArray Notices(Req r) => L("notifications", n => Eq("AccountId", r.Session.AccountId)(n)
        && (r.Q("id") != null ? Eq("NotificationId", r.Q("id"))(n) : r.Qs("type").Any(t => Is(n["Notification"]["Type"], t, NotificationTypes))));

    /// <summary>Число непрочитанных уведомлений (UnreadNotificationCount): всего и по типам.</summary>
    private static JObject Unread(JArray notices)
    {
        var unread = notices.Where(n => !(bool)n["IsRead"]).ToList();
        return O("Total", unread.Count, "UnreadNotification", new JObject(unread.GroupBy(n => n["Notification"]["Type"].ToString()).Select(g => new JProperty(g.Key, g.Count()))));
    }

    /// <summary>Общедоступные сведения об учетной записи (PublicAccount).</summary>
    private static JObject PublicAccount(JObject a) => O("Id", a["Id"], "TrusteeId", a["TrusteeId"] ?? 0, "DisplayName", a["DisplayName"], "IsSystem", a["IsSystem"] ?? false,
        "DivisionId", a["DivisionId"], "Description", a["Description"] ?? "");

    /// <summary>Участники групп учетных записей (AccountGroupMembers): учетные записи и их членство по спискам участников (Members), сохраненным с группами.</summary>
    private JObject GroupMembers(IEnumerable<JObject> groups) => O("Accounts", new JArray(_s.Entities("admin/accounts").Select(PublicAccount)),
        "AccountGroupMembership", new JArray(groups.SelectMany(g => (g["Members"] as JArray ?? new JArray()).Select(a => O("AccountId", a, "AccountGroupId", g["Group"]["Id"])))));

    // ---- Файлы объектов учета ----

    /// <summary>
    /// Файлы объекта учета (GetNodeFileListResponseParameters): его файлы с текущими данными файла (удаленные файлы пропускаются)
    /// и связи с работами (NodeJobFiles) - для файлов, загруженных к работе.
    /// </summary>
    private JObject NodeFiles(string nodeId)
    {
        var files = new JArray(L("core/nodefiles", Eq("NodeId", nodeId)).Select(f => (f, file: _s.Find("inventory/files", (int)f["FileId"]))).Where(x => x.file != null)
            .Select(x => { var o = (JObject)x.f.DeepClone(); o["File"] = x.file.DeepClone(); return o; }));
        return O("Files", files, "NodeJobFiles", new JArray(files.Where(f => f["NodeJobId"]?.Type == JTokenType.Integer).Select(f => O("NodeJobId", f["NodeJobId"], "NodeFileId", f["Id"]))));
    }

    /// <summary>Файлы (GetFilesResponseParameters): файл, объекты учета, к которым он прикреплен, идентификаторы его тегов; все теги.</summary>
    private JObject Files(Func<JObject, bool> filter) => O("Files", new JArray(L("inventory/files", filter).Select(f => O("File", f,
        "Nodes", new JArray(L("core/nodefiles", Eq("FileId", f["Id"])).Select(n => Store.Entity("core/nodes", _s.Find("core/nodes", (int)n["NodeId"]))).Where(n => n != null)
            .Select(n => O("NodeId", n["Id"], "Title", n["Title"], "Address", n["Address"]))), "Tags", FileTagIds(f["Id"])))), "Tags", L("inventory/filetags"));

    /// <summary>Идентификаторы тегов файла (задаются изменением файла).</summary>
    private JArray FileTagIds(object fileId) => _s.Value("inventory/files/tags/" + fileId) as JArray ?? new JArray();

    /// <summary>Идентификатор тега файла с наименованием; новый тег создается.</summary>
    private int FileTag(string title)
    {
        lock (this) { return (int?)_s.Entities("inventory/filetags").FirstOrDefault(Eq("Title", title))?["Id"] ?? _s.Add("inventory/filetags", O("Title", title, "IsSystem", false)); }
    }

    // ---- Контроллеры GPRS, нештатные ситуации, балансовые группы, состояние опроса, статистика опроса оборудования ----

    /// <summary>
    /// Представление оборудования (EquipmentView): модель с признаками ее возможностей (Capabilities; коммуникационное устройство поддерживает GPRS),
    /// модем коммуникационного устройства и объекты учета, к которым оборудование привязано.
    /// </summary>
    private JObject EquipmentView(JObject e)
    {
        var model = Store.Entity("core/equipmentmodels", _s.Find("core/equipmentmodels", (int?)e["EquipmentModelId"] ?? 0)) ?? new JObject();
        int caps = (int?)model["Capabilities"] ?? 0;
        var modem = e["Modem"] as JObject;
        var nodes = NodeEquipment().Where(x => x["EquipmentId"].ToString() == e["Id"].ToString()).Select(x => Store.Entity("core/nodes", _s.Find("core/nodes", (int)x["NodeId"]))).Where(n => n != null);
        return O("Id", e["Id"], "SerialNumber", e["SerialNumber"], "NetworkAddress", e["NetworkAddress"], "Comment", e["Comment"],
            "Model", O("Id", model["Id"], "Title", model["Title"], "IsSystem", model["IsSystem"] ?? false, "IsGauge", (caps & 1) != 0, "IsCommunicationDevice", (caps & 2) != 0,
                "IsRegulator", (caps & 4) != 0, "IsSignaling", (caps & 8) != 0, "IsDct", (caps & 16) != 0, "SupportsGprs", (caps & 2) != 0),
            "CommDevice", (caps & 2) == 0 ? null : O("IsOnline", modem?["IsOnline"] ?? false, "Identifier", modem?["Identifier"], "Imei", modem?["Imei"]),
            "Nodes", new JArray(nodes.Select(n => O("EquipmentId", e["Id"], "NodeId", n["Id"], "Address", n["Address"], "Title", n["Title"]))));
    }

    /// <summary>
    /// Служба опроса сообщает, что контроллер вышел в online или из него (DeviceOnlineChangedRequestParameters): оборудование ищется по идентификатору модема,
    /// его состояние сохраняется в модеме (Modem.IsOnline) и рассылается подписчикам NotifyControllerIsOnlineChanged (ModemOnlineNotifyParameters).
    /// </summary>
    private object SetOnline(Req r)
    {
        var id = (string)r.B["GprsIdentifier"];
        var e = _s.Entities("core/equipment").FirstOrDefault(x => !string.IsNullOrEmpty(id) && (string)(x["Modem"] as JObject)?["Identifier"] == id);
        if (e != null)
        {
            var modem = (JObject)e["Modem"].DeepClone();
            modem["IsOnline"] = r.B["IsOnline"] ?? false;
            e = _s.Patch("core/equipment", (int)e["Id"], O("Modem", modem));
            _s.NotifyControllerOnline((int)e["Id"], O("EquipmentId", e["Id"], "IsOnline", modem["IsOnline"]));
        }
        return O("Found", e != null, "GprsClientId", r.B["GprsClientId"] ?? Guid.Empty, "Equipment", e);
    }

    /// <summary>Объекты учета группы: фильтр сущностей по их NodeId.</summary>
    private Func<JObject, bool> InGroup(int nodeGroupId)
    {
        var nodes = (_s.Find("core/nodegroups", nodeGroupId)?["Nodes"] as JArray ?? new JArray()).Select(x => x.ToString()).ToHashSet();
        return e => nodes.Contains(e["NodeId"]?.ToString() ?? "");
    }

    /// <summary>
    /// Нештатные ситуации в форме IncidentView: с обслуживающей организацией и обслуживающим объект учета, прибором (модель и заводской номер)
    /// и системой точки учета.
    /// </summary>
    private JArray IncidentViews(JArray incidents) => new(incidents.Select(incident =>
    {
        var node = Store.Entity("core/nodes", _s.Find("core/nodes", (int?)incident["NodeId"] ?? 0));
        var mp = Store.Entity("core/measurepoints", _s.Find("core/measurepoints", (int?)incident["MeasurePointId"] ?? 0));
        var device = _s.Find("core/equipment", (int?)incident["EquipmentId"] ?? (int?)mp?["DeviceId"] ?? 0);
        return O("Incident", incident, "ServiceCompanyTitle", _s.Find("inventory/servicecompanies", (int?)node?["ServiceCompanyId"] ?? 0)?["Title"],
            "ServicemanName", _s.Find("admin/accounts", (int?)node?["ServicemanId"] ?? 0)?["Account"]?["DisplayName"],
            "DeviceDescription", device == null ? null : _s.Find("core/equipmentmodels", (int?)device["EquipmentModelId"] ?? 0)?["Title"] + " #" + device["SerialNumber"],
            "MeasurePointSystemType", mp?["SystemType"]);
    }));

    /// <summary>
    /// Поля BalanceItem по системе точки учета (значение SystemType) и параметры DataParameter, из которых они считаются: потребление - сумма
    /// параметра подающего трубопровода за период за вычетом обратного (-1 - нет). Q_in 9, Q_out 10, M_in 5, M_out 6, V_in 7, V_out 8, V 18, V_std 19, M 51;
    /// электроэнергия: Ap, An, Rp, Rn - 36-39, по тарифам Ap1-Rn4 - 20-35.
    /// </summary>
    private static readonly (int System, string Field, int In, int Out)[] BalanceFields = new[]
    {
        (1, "HeatQ", 9, 10), (1, "HeatM", 5, 6), (1, "HeatV", 7, 8), (2, "HotWaterQ", 9, 10), (2, "HotWaterM", 5, 6), (2, "HotWaterV", 7, 8), (4, "ColdWaterV", 7, 8),
        (8, "SteamQ", 9, 10), (8, "SteamM", 5, 6), (16, "GasV", 18, -1), (16, "GasV_std", 19, -1), (16, "GasM", 51, -1)
    }.Concat("Ap An Rp Rn".Split(' ').SelectMany((k, i) => Enumerable.Range(0, 5)
        .Select(t => (32, "Electricity" + k + (t == 0 ? ".Sum" : ".Tariff" + t), t == 0 ? 36 + i : 16 + 4 * t + i, -1)))).ToArray();

    /// <summary>
    /// Данные балансовой группы (GetBalanceGroupDataResponseParameters) по сохраненному потреблению ее точек учета за период: головные точки,
    /// точки участка (с точками участков вложенных групп), их итоги и небаланс (голова за вычетом участка; абсолютный - по модулю).
    /// </summary>
    private object BalanceGroupData(Req r)
    {
        var group = _s.Find("core/balancegroups", r.Id());
        if (group == null) { return NotFound("core/balancegroups", r.Id()); }
        int type = DataType(r.P["dataType"]);
        List<(JObject Mp, Dictionary<string, double> Balance)> Points(IEnumerable<int> ids) => ids.Select(id => Store.Entity("core/measurepoints", _s.Find("core/measurepoints", id)))
            .Where(m => m != null).Select(m => (m, Balance(m, type, r.Date("start"), r.Date("end")))).ToList();
        var heads = Points((group["HeadMeasurePoints"] as JArray ?? new JArray()).Select(x => (int)x));
        var children = Points(GroupPoints(group, new HashSet<int>()).Distinct());
        static Dictionary<string, double> Total(IEnumerable<Dictionary<string, double>> items) => items.SelectMany(x => x).GroupBy(x => x.Key).ToDictionary(g => g.Key, g => g.Sum(x => x.Value));
        JArray Records(List<(JObject Mp, Dictionary<string, double> Balance)> points) => new(points.Select(p => O("Title", p.Mp["Title"],
            "Address", Store.Entity("core/nodes", _s.Find("core/nodes", (int?)p.Mp["NodeId"] ?? 0))?["Address"], "NodeId", p.Mp["NodeId"], "RoomId", p.Mp["RoomId"], "Data", O("Balance", BalanceItem(p.Balance)))));
        var head = Total(heads.Select(p => p.Balance));
        var all = Total(children.Select(p => p.Balance));
        var imbalance = Total(new[] { head, all.ToDictionary(x => x.Key, x => -x.Value) });
        var systems = heads.Concat(children).Select(p => (int?)p.Mp["SystemType"] ?? 0).ToHashSet();
        return O("HeadConsumption", Records(heads), "GroupConsumption", Records(children), "TotalHeadConsumption", O("Balance", BalanceItem(head)),
            "TotalGroupConsumption", O("Balance", BalanceItem(all)), "Imbalance", BalanceItem(imbalance), "AbsoluteImbalance", BalanceItem(imbalance.ToDictionary(x => x.Key, x => Math.Abs(x.Value))),
            "SelectedParameters", new JArray(BalanceFields.Where(f => systems.Contains(f.System)).SelectMany(f => new[] { f.In, f.Out }).Where(p => p >= 0).Distinct()));
    }

    /// <summary>Точки участка балансовой группы и ее вложенных групп.</summary>
    private IEnumerable<int> GroupPoints(JObject group, HashSet<int> seen) => !seen.Add((int)group["Id"]) ? Enumerable.Empty<int>()
        : (group["ChildMeasurePoints"] as JArray ?? new JArray()).Select(x => (int)x).Concat((group["NestedGroups"] as JArray ?? new JArray())
            .Select(g => _s.Find("core/balancegroups", (int)g)).Where(g => g != null).SelectMany(g => GroupPoints(g, seen)));

    /// <summary>Потребление точки учета за период по полям BalanceItem ее системы (только поля, параметры которых в записях есть).</summary>
    private Dictionary<string, double> Balance(JObject mp, int type, DateTime start, DateTime end)
    {
        var sums = InPeriod(_s.Dated("data/" + mp["Id"] + "/" + type), start, end).SelectMany(x => x["Values"] as JArray ?? new JArray())
            .GroupBy(v => (int)v["DataParameter"]).ToDictionary(g => g.Key, g => g.Sum(v => (double)v["Value"]));
        return BalanceFields.Where(f => f.System == ((int?)mp["SystemType"] ?? 0) && (sums.ContainsKey(f.In) || sums.ContainsKey(f.Out)))
            .ToDictionary(f => f.Field, f => sums.GetValueOrDefault(f.In) - sums.GetValueOrDefault(f.Out));
    }

    /// <summary>BalanceItem из значений полей (поле "ElectricityAp.Sum" - во вложенном ElectricBalanceItem).</summary>
    private static JObject BalanceItem(Dictionary<string, double> values)
    {
        var item = new JObject();
        foreach (var (key, value) in values)
        {
            var path = key.Split('.');
            var at = path.Length == 1 ? item : (JObject)(item[path[0]] ??= new JObject());
            at[path[^1]] = value;
        }
        return item;
    }

    /// <summary>
    /// Отметки времени (от начала периода: месяцы - 32, часы - 128, иначе сутки), на которые у точки учета сохранены записи данного типа,
    /// и число отметок периода (для суток и часов - полные сутки от даты начала до даты окончания, как их считает PollState SDK).
    /// </summary>
    private (int Count, HashSet<int> Marks) Marks(object measurePointId, int type, DateTime start, DateTime end)
    {
        int Mark(DateTime d) => type == 32 ? (d.Year - start.Year) * 12 + d.Month - start.Month : type == 128 ? (int)Math.Floor((d - start.Date).TotalHours) : (d.Date - start.Date).Days;
        int count = type == 32 ? Mark(end) + 1 : ((end.Date - start.Date).Days + 1) * (type == 128 ? 24 : 1);
        var dated = _s.Dated("data/" + measurePointId + "/" + type);
        lock (dated) { return (count, dated.Properties().Select(p => Mark((DateTime)p.Value["DateTime"])).Where(m => m >= 0 && m < count).ToHashSet()); }
    }

    /// <summary>Начало отметки времени mark периода, который начинается с start.</summary>
    private static DateTime TimeMark(DateTime start, int type, int mark) =>
        type == 32 ? new DateTime(start.Year, start.Month, 1).AddMonths(mark) : type == 128 ? start.Date.AddHours(mark) : start.Date.AddDays(mark);

    /// <summary>Периоды подряд идущих отметок времени с данными (Valid) и без них.</summary>
    private static IEnumerable<(int Start, int End, bool Valid)> Runs((int Count, HashSet<int> Marks) marks)
    {
        for (int i = 0, j; i < marks.Count; i = j + 1)
        {
            for (j = i; j + 1 < marks.Count && marks.Marks.Contains(j + 1) == marks.Marks.Contains(i); j++) { }
            yield return (i, j, marks.Marks.Contains(i));
        }
    }

    /// <summary>
    /// Состояние опроса (GetDataStatusResponseParameters) точек учета по фильтру за период: периоды с записями типа данных из маршрута (Valid) и без них (None),
    /// вес периода с данными - его доля в периоде; для объектов учета этих точек данные есть на отметке, если они есть у всех его точек.
    /// </summary>
    private JObject DataStatus(Req r, Func<JObject, bool> filter)
    {
        int type = DataType(r.P["dataType"]);
        DateTime start = r.Date("start"), end = r.Date("end");
        var points = L("core/measurepoints", filter).Select(m => (Mp: m, Marks: Marks(m["Id"], type, start, end))).ToList();
        JObject Status(IEnumerable<(string Id, (int Count, HashSet<int> Marks) Marks)> objects) => O("PollStateInfoList", new JObject(objects.Select(o => new JProperty(o.Id,
            new JArray(Runs(o.Marks).Select(p => O("StartTimeMark", p.Start, "EndTimeMark", p.End, "DataStatus", p.Valid ? "Valid" : "None",
                "Weight", p.Valid ? (p.End - p.Start + 1) / (double)o.Marks.Count : 0.0)))))), "StartDate", start, "EndDate", end);
        return O("MeasurePointsPollState", Status(points.Select(p => (p.Mp["Id"].ToString(), p.Marks))),
            "ParentObjectsPollState", Status(points.Where(p => p.Mp["NodeId"]?.Type == JTokenType.Integer).GroupBy(p => p.Mp["NodeId"].ToString())
                .Select(g => (g.Key, (g.First().Marks.Count, g.Select(p => p.Marks.Marks).Aggregate((a, b) => a.Intersect(b).ToHashSet()))))));
    }

    /// <summary>
    /// Статистика опроса оборудования (EquipmentPollStatisticsObject) по сеансам опроса: оборудование подключения задания каждого сеанса (EquipmentIdList
    /// и коммуникационное устройство). Сеанс без кода результата (сеансы заменителя завершаются без данных) считается ошибкой "Нет связи с устройством";
    /// у сеанса, который служба опроса еще не закрыла, временем последнего опроса считается его начало.
    /// </summary>
    private JArray EquipmentPollStatistics()
    {
        static JToken Result(JObject s) => s["ResultCode"]?.Type is null or JTokenType.Null ? 11 : s["ResultCode"];
        static bool Failed(JObject s) => Result(s).ToString() is not ("0" or "None");
        var polled = new List<(string EquipmentId, JObject Session, JToken Link)>();
        foreach (var s in _s.Entities("poll/pollsessions"))
        {
            var connectionId = _s.Find("poll/polltasks", (int?)s["TaskId"] ?? 0)?["PollTask"]?["PollConnectionId"]?.ToString();
            var c = ((_s.Value("core/equipment/connections/" + s["NodeId"]) as JArray) ?? new JArray()).FirstOrDefault(x => x["Id"]?.ToString() == connectionId);
            foreach (var id in (c?["EquipmentIdList"] as JArray ?? new JArray()).Append(c?["CommDeviceEquipmentId"]).Where(x => x?.Type == JTokenType.Integer))
            {
                polled.Add((id.ToString(), s, c["CommLinkType"]));
            }
        }
        return new JArray(polled.GroupBy(x => x.EquipmentId).Select(g =>
        {
            var sessions = g.OrderBy(x => (DateTime)x.Session["StartDateTime"]).ToList();
            var last = sessions.Last().Session;
            var errors = sessions.Select(x => x.Session).Where(Failed).ToList();
            var points = L("core/measurepoints", m => Eq("DeviceId", g.Key)(m) || Eq("CounterId", g.Key)(m)).Select(m => (m, node: Store.Entity("core/nodes", _s.Find("core/nodes", (int?)m["NodeId"] ?? 0))));
            return O("EquipmentId", int.Parse(g.Key), "MeasurePoints", new JArray(points.Select(x => O("MeasurePointId", x.m["Id"], "Title", x.m["Title"], "RoomTitle", null, "NodeId", x.m["NodeId"] ?? 0,
                    "NodeTitle", x.node?["Title"], "NodeAddress", x.node?["Address"]))),
                "PollState", Failed(last) ? 2 : 3, "AutoPollLinkType", sessions.Last().Link ?? 0,
                "LastPollInfo", O("EndDate", last["EndDateTime"] ?? last["StartDateTime"], "Result", Result(last), "SessionErrorCount", Failed(last) ? 1 : 0),
                "Statistics", O("SessionCount", sessions.Count, "PollErrorPercentage", 100.0 * errors.Count / sessions.Count,
                    "MostFrequentError", errors.GroupBy(s => Result(s).ToString()).OrderByDescending(e => e.Count()).Select(e => Result(e.First())).FirstOrDefault() ?? 0,
                    "AverageSessionErrorCount", (int)Math.Round((double)errors.Count / sessions.Count)),
                "LastSuccessPollDate", sessions.Select(x => x.Session).Where(s => !Failed(s)).Select(s => s["EndDateTime"]).LastOrDefault());
        }));
    }

    // ---- Договоры и их анализ, мощность и XML 80020, сводка дома, график температур, история и конфигурация оборудования ----

    /// <summary>Части договорного потребления точки и объекта учета (ContractConsumptionContainer, NodeContractConsumptionContainer).</summary>
    private static readonly string[] ContractParts = { "Contract", "Limit", "EnergoContract" };

    /// <summary>Месяцы договора точки учета (поля MonthContractConsumption).</summary>
    private static readonly string[] MonthFields = "Jan Feb Mar Apr May Jun Jul Aug Sep Oct Nov Dec".Split(' ');

    /// <summary>Значения DataParameter параметров договорного анализа и графика температур (в записях данных они числом, в договоре объекта - именем).</summary>
    private static readonly Dictionary<string, int> DataParameters = new()
    { ["T_in"] = 1, ["T_out"] = 2, ["T_outdoor"] = 4, ["M_in"] = 5, ["V_in"] = 7, ["Q_delta"] = 11, ["Ap"] = 36, ["V_delta"] = 49, ["M_delta"] = 50 };

    /// <summary>Значения CommunicationLink по именам (фильтр linkType портов опроса).</summary>
    private static readonly Dictionary<string, int> CommLinks = new(StringComparer.OrdinalIgnoreCase)
    { ["None"] = 0, ["Direct"] = 1, ["Dialup"] = 2, ["Gsm"] = 4, ["Gprs"] = 8, ["Ip"] = 16, ["NBIoT"] = 32, ["Integration"] = 64 };

    /// <summary>Значения SystemType по именам (ключам договора объекта учета).</summary>
    private static readonly Dictionary<string, int> SystemTypes = new()
    { ["Heat"] = 1, ["HotWater"] = 2, ["ColdWater"] = 4, ["Steam"] = 8, ["Gas"] = 16, ["Electricity"] = 32, ["Sewage"] = 64, ["Control"] = 128 };

    /// <summary>
    /// Договорное потребление точки учета ("measurepoint/id") или объекта учета ("node/id"): сохраненные части, недостающие - пустые
    /// (у точки - пустой список, у объекта - без систем).
    /// </summary>
    private JObject Contract(string key)
    {
        var c = (JObject)(_s.Value("core/contractconsumption/" + key)?.DeepClone() ?? new JObject());
        foreach (var part in ContractParts.Where(p => c[p]?.Type is null or JTokenType.Null))
        {
            c[part] = key.StartsWith("node/") ? O("SystemContractConsumption", new JObject()) : new JArray();
        }
        return c;
    }

    /// <summary>Сохраняет присланные части договорного потребления; неприсланные (SDK шлет только измененные) остаются прежними.</summary>
    private object SetContract(string key, JObject parts)
    {
        lock (this)
        {
            var c = _s.Value("core/contractconsumption/" + key) as JObject ?? new JObject();
            foreach (var p in parts.Properties().Where(p => p.Value.Type != JTokenType.Null)) { c[p.Name] = p.Value; }
            return Set("core/contractconsumption/" + key, c);
        }
    }

    /// <summary>Значение параметра (DataParameter числом) в записи данных точки учета.</summary>
    private static double? Value(JToken record, int parameter) => (double?)record?["Values"]?.FirstOrDefault(v => (int)v["DataParameter"] == parameter)?["Value"];

    /// <summary>Сумма значений; null, если значений нет.</summary>
    private static double? Sum(IEnumerable<double?> values) => values.Any(v => v != null) ? values.Sum() : null;

    /// <summary>Сутки периода запроса (start, end).</summary>
    private static IEnumerable<DateTime> Days(Req r) => Enumerable.Range(0, (int)(r.Date("end").Date - r.Date("start").Date).TotalDays + 1).Select(i => r.Date("start").Date.AddDays(i));

    /// <summary>Суточные записи точки учета за сутки периода запроса.</summary>
    private Dictionary<DateTime, JToken> DayRecords(object id, Req r) => InPeriod(_s.Dated("data/" + id + "/64"), r.Date("start").Date, r.Date("end").Date.AddDays(1).AddTicks(-1))
        .GroupBy(x => ((DateTime)x["DateTime"]).Date).ToDictionary(g => g.Key, g => g.First());

    /// <summary>Строка договорного анализа за сутки (ContractAnalysisDataObject): значения частей договора на месяц (month) делятся на число дней месяца.</summary>
    private static JObject AnalysisRow(DateTime day, int parameter, Func<string, JToken> month, double? consumption, double? outdoor)
    {
        var row = O("Date", day, "Parameter", parameter, "Consumption", consumption, "T_outdoor", outdoor);
        foreach (var part in ContractParts) { row[part] = (float?)month(part) / DateTime.DaysInMonth(day.Year, day.Month); }
        return row;
    }

    /// <summary>
    /// Договорный анализ точки учета по суткам периода: по каждому параметру ее договора, лимита и энергодоговора - их значения на сутки,
    /// потребление и температура наружного воздуха из суточной записи.
    /// </summary>
    private object PointAnalysis(Req r)
    {
        if (Find("core/measurepoints", r.Id()) is Fail f) { return f; }
        var c = Contract("measurepoint/" + r.Id());
        var days = DayRecords(r.Id(), r);
        return new JArray(ContractParts.SelectMany(p => c[p]).Select(x => (int)x["ContractDataParameter"]).Distinct().SelectMany(p => Days(r).Select(d => AnalysisRow(d, p,
            part => c[part].FirstOrDefault(x => (int)x["ContractDataParameter"] == p && (int)x["Year"] == d.Year)?[MonthFields[d.Month - 1]],
            Value(days.GetValueOrDefault(d), p), Value(days.GetValueOrDefault(d), 4)))));
    }

    /// <summary>
    /// Договорный анализ объекта учета (NodeContractAnalysisDataObject): по системам и параметрам его договора, лимита и энергодоговора - строки
    /// по суткам периода с суммой потребления точек учета объекта этой системы и температурой наружного воздуха первой из них.
    /// </summary>
    private object NodeAnalysis(Req r)
    {
        if (Find("core/nodes", r.Id()) is Fail f) { return f; }
        var c = Contract("node/" + r.Id());
        JToken Years(string part, string system, string parameter) => c[part]["SystemContractConsumption"]?[system]?["YearContractConsumption"]?[parameter]?["MonthlyContractConsumption"];
        var systems = new JObject();
        foreach (var system in ContractParts.SelectMany(p => ((JObject)c[p]["SystemContractConsumption"]).Properties()).Select(s => s.Name).Distinct())
        {
            var days = L("core/measurepoints", e => Eq("NodeId", r.P["id"])(e) && (int?)e["SystemType"] == SystemTypes[system]).Select(m => DayRecords(m["Id"], r)).ToList();
            var parameters = ContractParts.SelectMany(p => (c[p]["SystemContractConsumption"]?[system]?["YearContractConsumption"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                .Where(x => x.Value["MonthlyContractConsumption"]?.HasValues == true).Select(x => x.Name).Distinct();
            systems[system] = O("DataParameterContractAnalysis", new JObject(parameters.Select(name => new JProperty(name, new JObject(Days(r).Select(d => new JProperty(Key(d), AnalysisRow(d,
                DataParameters[name], part => Years(part, system, name)?[d.Year.ToString(CultureInfo.InvariantCulture)]?["MonthConsumption"]?[CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(d.Month)],
                Sum(days.Select(x => Value(x.GetValueOrDefault(d), DataParameters[name]))), days.Select(x => Value(x.GetValueOrDefault(d), 4)).FirstOrDefault(v => v != null)))))))));
        }
        return O("SystemContractAnalysis", systems);
    }

    /// <summary>
    /// Мощность точки учета за период (ElectricPowerRecordObject): сохраненные записи или их средние за полчаса, час или месяц (averaging),
    /// для вида Real - умноженные на коэффициенты трансформации тока и напряжения точки учета.
    /// </summary>
    private JArray Power(int id, DateTime start, DateTime end, string kind, string averaging)
    {
        var mp = Store.Entity("core/measurepoints", _s.Find("core/measurepoints", id));
        double ratio = kind is "Real" or "1" ? ((double?)mp["CurrentRatio"] ?? 1) * ((double?)mp["VoltageRatio"] ?? 1) : 1;
        Func<DateTime, DateTime> slot = averaging switch
        {
            "HalfHourly" or "3" => d => d.Date.AddMinutes(d.Hour * 60 + d.Minute / 30 * 30),
            "Hourly" or "1" => d => d.Date.AddHours(d.Hour),
            "Month" or "4" => d => new DateTime(d.Year, d.Month, 1),
            _ => d => d,
        };
        short? interval = averaging switch { "HalfHourly" or "3" => 30, "Hourly" or "1" => 60, _ => null };
        return new JArray(InPeriod(_s.Dated("data/" + id + "/256"), start, end).GroupBy(x => slot((DateTime)x["DateTime"])).Select(g =>
        {
            var p = O("DateTime", g.Key, "Interval", interval != null ? (JToken)interval : g.First()["Interval"], "BadValues", g.Aggregate(0, (a, x) => a | ((int?)x["BadValues"] ?? 0)));
            foreach (var v in new[] { "Pp", "Pn", "Qp", "Qn" }) { p[v] = g.Select(x => (double?)x[v]).Average() * ratio; }
            return p;
        }));
    }

    /// <summary>
    /// Выгрузка мощности точек учета в XML 80020 (ExportDataResponseParameters): по точке учета (code - ее номер) каналы 01-04 (Pp, Pn, Qp, Qn)
    /// с энергией за каждый час или полчаса (по средней мощности сохраненных записей); весь период - в одном сообщении.
    /// </summary>
    private object Xml80020(Req r)
    {
        DateTime start = r.Date("start"), end = r.Date("end");
        var options = r.B["Options"] as JObject ?? new JObject();
        bool half = options["AveragingInterval"]?.ToString() is "3" or "HalfHourly";
        string Time(DateTime d) => d.ToString("HHmm", CultureInfo.InvariantCulture);
        var points = (r.B["MeasurePointIds"] ?? new JArray()).Select(id => Store.Entity("core/measurepoints", _s.Find("core/measurepoints", (int)id))).Where(mp => mp != null);
        var message = new XElement("message", new XAttribute("class", "80020"), new XAttribute("version", 2), new XAttribute("number", 1),
            new XElement("datetime", new XElement("timestamp", DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)), new XElement("daylightsavingtime", 0),
                new XElement("day", start.ToString("yyyyMMdd", CultureInfo.InvariantCulture))),
            new XElement("sender", new XElement("inn", ""), new XElement("name", "")),
            new XElement("area", new XElement("inn", ""), new XElement("name", ""), points.Select(mp => new XElement("measuringpoint",
                new XAttribute("code", (mp["ServiceNumber"] ?? mp["Id"]).ToString()), new XAttribute("name", (string)mp["Title"] ?? ""),
                new[] { "Pp", "Pn", "Qp", "Qn" }.Select((v, i) => new XElement("measuringchannel", new XAttribute("code", "0" + (i + 1)), new XAttribute("desc", v),
                    Power((int)mp["Id"], start, end, options["ElectricDataKind"]?.ToString(), half ? "HalfHourly" : "Hourly").Where(p => p[v].Type != JTokenType.Null).Select(p =>
                        new XElement("period", new XAttribute("start", Time((DateTime)p["DateTime"])), new XAttribute("end", Time(((DateTime)p["DateTime"]).AddMinutes(half ? 30 : 60))),
                            new XElement("value", Math.Round((double)p[v] * (half ? 0.5 : 1), (int?)options["DigitCount"] ?? 2).ToString(CultureInfo.InvariantCulture))))))))));
        return O("FileData", System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + message),
            "FileName", "80020_" + start.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + ".xml");
    }

    /// <summary>
    /// Сводка дома (GetHouseSummaryResponseParameters) по точкам учета дома и его помещений: число точек по состоянию (без данных - NoData,
    /// с открытой нештатной ситуацией - Error или Warning по ее важности, иначе Normal) и по получению данных, открытые нештатные ситуации
    /// дома и его точек по типу, суточное теплопотребление (Q_delta) точек отопления за текущий месяц и их договорное на этот месяц.
    /// </summary>
    private JObject HouseSummary(string id)
    {
        var rooms = RoomsOf(id);
        var points = L("core/measurepoints", e => Eq("NodeId", id)(e) || rooms.Contains(e["RoomId"]?.ToString() ?? ""));
        var ids = points.Select(p => p["Id"].ToString()).ToHashSet();
        var incidents = L("incidents", e => Active(e) && (Eq("NodeId", id)(e) || ids.Contains(e["MeasurePointId"]?.ToString() ?? "")));
        bool HasData(JToken mp) => LastData((int)mp["Id"])["Consumption"].Type != JTokenType.Null;
        int State(JToken mp)
        {
            var own = incidents.OfType<JObject>().Where(Eq("MeasurePointId", mp["Id"])).ToList();
            return !HasData(mp) ? 0 : own.Any(i => i["Importance"]?.ToString() is "4" or "Critical") ? 3 : own.Count > 0 ? 2 : 1;
        }
        var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        var heat = points.Where(p => (int?)p["SystemType"] == 1).Select(p => p["Id"]).ToList();
        return O("MeasurePointStateSummary", new JArray(points.GroupBy(State).Select(g => O("State", g.Key, "Count", g.Count()))),
            "IncidentTypeSummary", new JArray(incidents.GroupBy(i => i["IncidentType"]?.ToString()).Select(g => O("Type", g.First()["IncidentType"] ?? 0, "Count", g.Count()))),
            "MeasurePointPollStateSummary", new JArray(points.GroupBy(p => HasData(p) ? "Данные получены" : "Нет данных").Select(g => O("State", g.Key, "Count", g.Count()))),
            "ConsumptionCompareSummary", O("HeatConsumption", new JArray(heat.SelectMany(p => InPeriod(_s.Dated("data/" + p + "/64"), month, month.AddMonths(1).AddTicks(-1)))
                .GroupBy(x => (DateTime)x["DateTime"]).OrderBy(g => g.Key).Select(g => O("Date", g.Key, "Value", g.Sum(x => Value(x, 11) ?? 0)))),
                "HeatContractConsumption", heat.Sum(p => (float?)Contract("measurepoint/" + p)["Contract"]
                    .FirstOrDefault(x => (int)x["ContractDataParameter"] == 11 && (int)x["Year"] == month.Year)?[MonthFields[month.Month - 1]] ?? 0)));
    }

    /// <summary>
    /// График температур (TemperatureChartResponseParameters): нормы - договорные температуры объекта учета (MaxTemp, MinTemp при MinOutdoorTemp);
    /// по записям точки учета - T1, T2, Tнв и расчетные T1, T2 по температурному графику объекта (Values, линейно между его точками) с отклонениями в процентах.
    /// Для объекта учета - его точка отопления с наибольшим отклонением T1.
    /// </summary>
    private object TemperatureChart(Req r)
    {
        bool node = r.P["entity"].Equals("Node", StringComparison.OrdinalIgnoreCase);
        var charts = L("core/measurepoints", e => node ? Eq("NodeId", r.P["id"])(e) && (int?)e["SystemType"] == 1 : Eq("Id", r.P["id"])(e)).Select(mp =>
        {
            var ct = _s.Find("core/nodes", (int?)mp["NodeId"] ?? 0)?["ContractTemperature"] as JObject ?? new JObject();
            var table = (ct["Values"] as JArray ?? new JArray()).OrderBy(v => (double)v["T_outdoor"]).ToList();
            double? Calc(double? t, string field)
            {
                var lo = table.LastOrDefault(v => (double)v["T_outdoor"] <= t) ?? table.FirstOrDefault();
                var hi = table.FirstOrDefault(v => (double)v["T_outdoor"] >= t) ?? table.LastOrDefault();
                if (t == null || lo == null) { return null; }
                double tl = (double)lo["T_outdoor"], th = (double)hi["T_outdoor"];
                return th == tl ? (double)lo[field] : (double)lo[field] + ((double)hi[field] - (double)lo[field]) * (t - tl) / (th - tl);
            }
            var data = new JArray(InPeriod(_s.Dated("data/" + mp["Id"] + "/" + DataType(r.P["dataType"])), r.Date("start"), r.Date("end")).Select(x =>
            {
                double? t1 = Value(x, 1), t2 = Value(x, 2), outdoor = Value(x, 4), t1calc = Calc(outdoor, "T_in"), t2calc = Calc(outdoor, "T_out");
                return O("Date", x["DateTime"], "T_outdoor", outdoor, "T_in", t1, "T_out", t2, "T_in_calc", t1calc, "T_out_calc", t2calc,
                    "T_in_deviation", (t1 - t1calc) * 100 / t1calc, "T_out_deviation", (t2 - t2calc) * 100 / t2calc);
            }));
            return O("MeasurePoint", mp, "NormT1", ct["MaxTemp"] ?? 130, "NormT2", ct["MinTemp"] ?? 70, "NormToutdoor", ct["MinOutdoorTemp"] ?? -31, "Data", data);
        });
        return charts.OrderByDescending(c => c["Data"].Select(d => Math.Abs((double?)d["T_in_deviation"] ?? 0)).DefaultIfEmpty().Max()).FirstOrDefault()
            ?? (object)new Fail(404, 1000, "Точка учета отопления не найдена");
    }

    /// <summary>
    /// Выполняет изменение привязок оборудования объекта учета (change) и записывает в историю его оборудования (EquipmentHistoryRecord)
    /// привязанное к нему (InstalledToNode) и снятое с него (RemovedFromNode).
    /// </summary>
    private object History(int nodeId, Func<object> change)
    {
        HashSet<string> Bound() => NodeEquipment().Where(x => (int)x["NodeId"] == nodeId).Select(x => x["EquipmentId"].ToString()).ToHashSet();
        var before = Bound();
        var result = change();
        var after = Bound();
        foreach (var (id, action) in after.Except(before).Select(id => (id, 1)).Concat(before.Except(after).Select(id => (id, 2))))
        {
            var e = Store.Entity("core/equipment", _s.Find("core/equipment", int.Parse(id)));
            _s.Add("core/equipmenthistory", O("DateTime", DateTime.UtcNow, "NodeId", nodeId, "Action", action, "EquipmentModelId", e?["EquipmentModelId"] ?? 0, "SerialNumber", e?["SerialNumber"]));
        }
        return result;
    }

    /// <summary>Сохраненная конфигурация оборудования (DeviceConfigParameterValue) по порядку дат.</summary>
    private JToken[] DeviceConfig(int id)
    {
        var d = _s.Dated("data/deviceconfig/" + id);
        lock (d) { return d.Properties().Select(p => p.Value).OrderBy(v => (DateTime)v["Date"]).ToArray(); }
    }

    // ---- Данные точек учета: записи по типу данных (4, 32, 64, 128; 512 - итоговые), ключ - дата записи ----

    private static int DataType(object value) => value is JToken t && t.Type == JTokenType.Integer ? (int)t
        : int.TryParse(value?.ToString(), out var n) ? n : DataTypes[value?.ToString() ?? ""];

    private static string Key(JToken date) => ((DateTime)date).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

    private void Save(string key, JToken records, Req r)
    {
        int measurePointId = int.Parse(key.Split('/')[1]);
        var dated = _s.Dated(key);
        bool overwrite = !string.Equals(r.Q("OverwriteExisting") ?? r.Q("overwriteExisting") ?? r.Q("overwriteExistingRecords"), "false", StringComparison.OrdinalIgnoreCase);
        lock (dated)
        {
            foreach (var rec in records ?? new JArray())
            {
                if (overwrite || dated[Key(rec["DateTime"])] == null) { dated[Key(rec["DateTime"])] = rec; }
            }
        }
        _s.NotifyLastData(measurePointId, LastData(measurePointId));
    }

    private object SaveConsumption(int id, JToken data, Req r, int? dataType = null)
    {
        if (data is JObject d) { Save("data/" + id + "/" + (dataType ?? DataType(d["DataType"])), d["Consumption"], r); }
        return null;
    }

    private object SaveTotals(int id, JToken totals, Req r)
    {
        Save("data/" + id + "/512", totals, r);
        return null;
    }

    private static JArray InPeriod(JObject dated, DateTime start, DateTime end)
    {
        lock (dated)
        {
            return new JArray(dated.Properties().Select(p => p.Value).Where(x => (DateTime)x["DateTime"] >= start && (DateTime)x["DateTime"] <= end).OrderBy(x => (DateTime)x["DateTime"]));
        }
    }

    private object DeleteDated(string key, JArray intervals)
    {
        var dated = _s.Dated(key);
        lock (dated)
        {
            foreach (var p in dated.Properties().ToList())
            {
                var date = (DateTime)p.Value["DateTime"];
                if (intervals.Any(i => date >= (DateTime)i["StartDate"] && date <= (DateTime)i["EndDate"])) { p.Remove(); }
            }
        }
        return null;
    }

    private object GetConsumption(Req r)
    {
        int id = r.Id();
        if (Find("core/measurepoints", id) is Fail f) { return f; }
        DateTime start = (DateTime)r.B["StartDate"], end = (DateTime)r.B["EndDate"];
        var types = (r.B["DataTypes"] as JArray)?.Select(t => DataType(t)).ToHashSet();
        JArray Of(int type) => types != null && !types.Contains(type) ? new JArray() : InPeriod(_s.Dated("data/" + id + "/" + type), start, end);
        return O("PressureType", 0, "MonthConsumption", Of(32), "DayConsumption", Of(64), "HourConsumption", Of(128), "CurrentConsumption", Of(4),
            "DataParametersUnit", new JArray(), "Summary", null);
    }

    /// <summary>Последние данные точки учета: последняя запись потребления (любого типа) и последняя итоговая.</summary>
    private JObject LastData(int id)
    {
        var mp = Store.Entity("core/measurepoints", _s.Find("core/measurepoints", id));
        JToken Last(int type) { var d = _s.Dated("data/" + id + "/" + type); lock (d) { return d.Properties().Select(p => p.Value).OrderBy(x => (DateTime)x["DateTime"]).LastOrDefault(); } }
        var consumption = new[] { 4, 128, 64, 32 }.Select(t => (Type: t, Rec: Last(t) as JObject)).Where(x => x.Rec != null).OrderBy(x => (DateTime)x.Rec["DateTime"]).LastOrDefault();
        JObject c = null;
        if (consumption.Rec != null) { c = (JObject)consumption.Rec.DeepClone(); c["DataType"] = consumption.Type; }
        return O("MeasurePointId", id, "ResourceKind", mp?["ResourceKind"] ?? 0, "VoltageRatio", mp?["VoltageRatio"] ?? 1, "CurrentRatio", mp?["CurrentRatio"] ?? 1,
            "Consumption", c, "Totals", Last(512));
    }
}
