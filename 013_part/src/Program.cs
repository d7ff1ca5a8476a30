/*
 * Interactive console tool that copies one node from a source server to a target server. Main logs
 * into both servers, then reads the source node together with its equipment, connections and
 * measure points. It then picks or creates the target node and may back up the target database.
 * Equipment, connections and measure points are copied in that order, because each step uses the
 * id mappings produced by the one before. Any exception stops the run with a warning and exit code
 * 1, and success returns 0.
 */
using Rallatro;
using Rallatro.Administration;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Networking;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ServerCopy
{
    /// <summary>
    /// Копирует оборудование, подключения и точки учёта объекта учёта с одного сервера Rallatro на другой.
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            try
            {
                // The source is asked for first, and both logins finish before any data is read.
                var source = await ConnectAsync("исходного");
                var dest = await ConnectAsync("целевого");

                var sourceNodes = new NodesClient(source);
                Console.Write("Номер объекта учёта на исходном сервере: ");
                // int.Parse throws on non-numeric input, which ends the run through the catch
                // below with exit code 1.
                var node = await sourceNodes.GetNodeByNumberAsync(int.Parse(Console.ReadLine()), withEquipment: true, withConnectionPolls: true);
                // Missing collections become empty arrays so the counts and copiers below never
                // get null.
                var copied = new CopiedParameters(node.Node, node.Equipment ?? new Equipment[0], node.PollConnections ?? new PollConnection[0], node.MeasurePoints ?? new MeasurePoint[0]);
                Console.WriteLine($"Объект учёта {copied.Node}: оборудование {copied.EquipmentList.Count()}, подключения {copied.PollConnections.Count()}, точки учёта {copied.MeasurePointList.Count()}.");

                var destNodes = new NodesClient(dest);
                // destNode is null when the number is free on the target, and number may differ
                // from the source's if the user chose another.
                var (destNode, number) = await FindDestNodeAsync(destNodes, copied.Node.Number);

                // The backup is offered before anything is written to the target, including the
                // creation of a new node.
                if (ConsoleUtils.AskUserForBackup(dest.BaseAddress.ToString()))
                {
                    var animation = new ConsoleAnimation();
                    animation.ResetTimer();
                    // The backup is awaited in full before copying starts, and its file name is
                    // printed afterwards.
                    var backup = await new BackupDatabaseClient(dest).RunBackupCreateAsync(new BackupDatabaseRequestParameters { VerifyAfterBackup = true });
                    await animation.SetTextAsync($"Создание резервной копии... готово: {backup.FileName}{Environment.NewLine}");
                }

                if (destNode == null)
                    destNode = await CreateNodeAsync(destNodes, copied.Node, number);
                // Source equipment models keyed by id; ToDictionary throws on a duplicate id.
                var models = (node.EquipmentModels ?? new EquipmentModel[0]).ToDictionary(x => x.Id);
                // The target's current equipment is read once and handed to the equipment copier.
                var existingEquipment = await new EquipmentClient(dest).GetEquipmentListAsync(new int[0]);
                // Returns old-to-new equipment ids, which both later steps use.
                var oldNewEquipmentRelations = await new EquipmentCopier(dest).CopyEquipment(destNode, existingEquipment, copied.EquipmentList, models);
                var oldNewPollRelations = await new PollConnectionCopier(dest).CopyPollConnections(destNode, copied.PollConnections, oldNewEquipmentRelations);
                // Measure points need both the equipment and the connection mappings, so this step
                // comes last; it also gets the source client.
                await new MeasurePointCopier(source, dest).CopyMeasurePoint(destNode.Id, copied.MeasurePointList, oldNewEquipmentRelations, oldNewPollRelations);
                Console.WriteLine("Копирование завершено.");
                return 0;
            }
            catch (Exception ex)
            {
                // Every failure, from parsing input to a server error, ends here with the
                // exception shown.
                ConsoleUtils.DisplayWarningMessage("Копирование прервано.", ex);
                return 1;
            }
        }

        /// <summary>
        /// Спрашивает адрес сервера, имя входа и пароль и входит на сервер.
        /// </summary>
        private static async Task<RestClient> ConnectAsync(string serverKind)
        {
            Console.Write($"Адрес {serverKind} сервера: ");
            var client = new RestClient { BaseAddress = new Uri(Console.ReadLine()) };
            Console.Write("Имя входа: ");
            string login = Console.ReadLine();
            Console.Write("Пароль: ");
            string password = Console.ReadLine();
            // Credentials are read as plain console lines, and a failed login throws and ends Main
            // through its catch.
            await client.Authenticate(new BasicAuthenticationInfo(login, password), "ServerCopy", CancellationToken.None);
            return client;
        }

        /// <summary>
        /// Ищет на целевом сервере объект учёта с номером исходного; если он есть, пользователь выбирает его или номер нового объекта.
        /// </summary>
        /// <returns>Выбранный существующий объект учёта или null и номер нового объекта учёта.</returns>
        private static async Task<(Node, int)> FindDestNodeAsync(NodesClient destNodes, int number)
        {
            // Repeats until the number is free on the target or the user accepts the existing
            // node.
            while (true)
            {
                Node existing;
                try
                {
                    existing = (await destNodes.GetNodeByNumberAsync(number)).Node;
                }
                catch (RallatroServerException)
                {
                    existing = null;
                }
                if (existing == null)
                    return (null, number);
                ConsoleUtils.DisplayWarningMessage($"На целевом сервере уже есть объект учёта №{number}: {existing}.");
                // Option 1 copies into the existing node; any other choice asks for a new number,
                // which is then checked again.
                if (ConsoleUtils.DisplayUserOptions("Копировать в этот объект учёта", "Создать новый объект учёта с другим номером") == 1)
                    return (existing, number);
                // The new number goes through the same lookup on the next pass, so it can be
                // rejected again.
                number = ConsoleUtils.GetNumberFromUser();
            }
        }

        /// <summary>
        /// Создаёт на целевом сервере объект учёта с данными исходного и указанным номером.
        /// </summary>
        private static async Task<Node> CreateNodeAsync(NodesClient destNodes, Node sourceNode, int number)
        {
            // Only these descriptive fields and the chosen number are sent, not the source id.
            var res = await destNodes.CreateAsync(new EditNodeRequestParameters()
            {
                Node = new Node()
                {
                    Title = sourceNode.Title,
                    Number = number,
                    Address = sourceNode.Address,
                    Comment = sourceNode.Comment,
                    ResponsibleName = sourceNode.ResponsibleName,
                    ResponsiblePhone = sourceNode.ResponsiblePhone,
                    Type = sourceNode.Type
                }
            });
            // The node is read back by the returned id, so the caller gets the stored node with
            // its id on the target.
            var created = (await destNodes.GetNodeByIdAsync(res.Id)).Node;
            Console.WriteLine($"Создан объект учёта №{created.Number}: {created}");
            return created;
        }
    }
}
