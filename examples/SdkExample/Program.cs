/*
 * A console example that signs in to a Rallatro server, lists the nodes it returns with their
 * measure points, and then prints daily consumption for one point over a date range. Main returns
 * 1 for fewer than three arguments and turns any exception from RunAsync into exit code 2.
 * RunAsync disconnects in a finally block, so the session is closed even when a query or a date
 * parse fails after connecting.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Rallatro;
using Rallatro.Data;
using Rallatro.Networking;

namespace Rallatro.Examples.SdkExample
{
    /// <summary>
    /// Пример работы с SDK: подключается к серверу Rallatro, выводит объекты учета с их точками учета
    /// и суточное потребление одной точки учета за период.
    /// </summary>
    internal static class Program
    {
        private const string Usage = "Использование: SdkExample <адрес сервера> <имя входа> <пароль> [<идентификатор точки учета> [<начало yyyy-MM-dd> <конец yyyy-MM-dd>]]";

        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine(Usage);
                return 1;
            }
            try
            {
                return RunAsync(args).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка: " + ex.Message);
                return 2;
            }
        }

        private static async Task<int> RunAsync(string[] args)
        {
            var server = new RallatroServer("SdkExample");
            // The connect call sits before the try, so a failed connect never reaches
            // DisconnectAsync.
            await server.ConnectAsync(new Uri(args[0]), new BasicAuthenticationInfo(args[1], args[2]));
            try
            {
                Console.WriteLine("Подключено к {0} ({1}) как {2}", server.ServerUri, server.Version, server.Accounts.Current.Login);

                int? firstPointId = null;
                foreach (var node in await server.Nodes.GetListAsync())
                {
                    Console.WriteLine("Объект учета {0}: {1} ({2})", node.Id, node.Title, node.Address);
                    foreach (var point in await server.MeasurePoints.GetListByNodeAsync(node.Id))
                    {
                        Console.WriteLine("    точка учета {0}: {1}", point.Id, point.Title);
                        // Only the first point seen is kept; it is used when no point id is given.
                        firstPointId = firstPointId ?? point.Id;
                    }
                }

                // An explicit id is used even if no listed point has it. Text that is not a number
                // throws, which Main reports as exit code 2.
                int? pointId = args.Length > 3 ? int.Parse(args[3], CultureInfo.InvariantCulture) : firstPointId;
                if (pointId == null)
                {
                    Console.WriteLine("На сервере нет точек учета.");
                    return 0;
                }
                // End is computed first because the default start depends on it. With only a start
                // argument, end is today. AddMonths clamps to the shorter month, so an end on the
                // 31st, in a month that follows a 30-day month, gives a start on the 30th.
                DateTime end = args.Length > 5 ? DateTime.ParseExact(args[5], "yyyy-MM-dd", CultureInfo.InvariantCulture) : DateTime.Today;
                DateTime start = args.Length > 4 ? DateTime.ParseExact(args[4], "yyyy-MM-dd", CultureInfo.InvariantCulture) : end.AddMonths(-1);

                var measurePoint = await server.MeasurePoints.GetByIdAsync(pointId.Value);
                var consumption = await measurePoint.Data.GetConsumptionAsync(start, end, DeviceDataType.Day);
                Console.WriteLine("Суточное потребление точки учета {0} ({1}) с {2:yyyy-MM-dd} по {3:yyyy-MM-dd}: записей {4}",
                    measurePoint.Id, measurePoint.Title, start, end, consumption.Count);
                // Records are printed in date order. Each record is enumerated as keyed entries,
                // and each entry's inner Value is formatted with the invariant culture.
                foreach (var record in consumption.OrderBy(x => x.DateTime))
                {
                    Console.WriteLine("    {0:yyyy-MM-dd}  {1}", record.DateTime,
                        string.Join("  ", record.Select(x => x.Key + " = " + x.Value.Value.ToString(CultureInfo.InvariantCulture))));
                }
                return 0;
            }
            finally
            {
                await server.DisconnectAsync();
            }
        }
    }
}
