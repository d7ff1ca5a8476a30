// Заменитель (stand-in) сервера Rallatro для запуска и проверки SDK (008) на этой машине.
// Настоящий сервер владеет базой данных и опрашивает приборы; здесь его нет. Этот процесс слушает только 127.0.0.1
// на порту из командной строки (--port N), берет учетные записи из своего accounts.json (--accounts путь),
// хранит в памяти то, что присылают клиенты (присваивая идентификаторы), и возвращает сохраненное с фильтрами запроса.
// Маршруты REST под api/v0.1/ (см. 008_RallatroSystem/src/Rallatro.Http/Api/ROUTES.md) разобраны в Api.cs таблицей;
// прочие пути вида Раздел/Вид[/id] обслуживает общее хранилище. Хаб SignalR api/v0.1/rpc/serverHub (Newtonsoft,
// перечисления строками): Subscribe, Unsubscribe, Logout; при изменении сущности подписчики получают Notify.
// Там, где настоящий сервер делает свою работу (опрос прибора, отчет, журнал), заменитель записывает запрос
// и отвечает простейшим телом, которое принимает SDK. Других данных, кроме accounts.json, нет.
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json.Converters;

namespace Rallatro.Stubs.RallatroServer;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = 5000;
        string accounts = Path.Combine(AppContext.BaseDirectory, "accounts.json");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") { port = int.Parse(args[i + 1]); }
            if (args[i] == "--accounts") { accounts = args[i + 1]; }
        }

        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.WebHost.UseUrls("http://127.0.0.1:" + port);
        var store = new Store(accounts);
        builder.Services.AddSingleton(store);
        builder.Services.AddSignalR().AddNewtonsoftJsonProtocol(o => o.PayloadSerializerSettings.Converters.Add(new StringEnumConverter()));

        var app = builder.Build();
        store.Hub = app.Services.GetRequiredService<IHubContext<ServerHub>>();
        var api = new Api(store);
        app.Use(api.AuthorizeAsync);
        app.MapHub<ServerHub>("/api/v0.1/rpc/serverHub");
        app.Map("/{**path}", api.HandleAsync);
        Console.WriteLine("Заменитель сервера Rallatro слушает http://127.0.0.1:" + port + "/");
        app.Run();
    }
}
