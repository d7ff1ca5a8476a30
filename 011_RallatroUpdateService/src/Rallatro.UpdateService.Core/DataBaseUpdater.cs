using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using NLog;

namespace Rallatro.UpdateService.Core
{
    /// <summary>
    /// Applies update scripts whose build is newer than the database's, running every statement in
    /// one transaction.
    /// </summary>
    internal class DataBaseUpdater
    {
        #region Закрытые константы

        /// <summary>
        /// Разделитель инструкций
        /// </summary>
        private const string BatchDelimeter = "GO";

        #endregion

        #region Закрытые поля

        /// <summary>
        /// Соединение с сервером SQL
        /// </summary>
        private DataBaseClient? client;

        private readonly IEnumerable<UpdateScriptInformation> _scripts;

        /// <summary>
        /// Папка загрузки обновлений.
        /// </summary>
        private readonly DownloadDirectory downloadDirectory;

        /// <summary>
        /// Регистратор для протоколирования обновлений.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Открытые свойства

        /// <summary>
        /// Продолжить обновление при возникновении ошибки <see cref="UpdateException"/> (неверный номер версии) в процессе обновления базы данных. 
        /// Значение по умолчанию <b>false</b>, что вызывает отмену операции обновления.
        /// </summary>
        public bool ContinueWithoutVersion { get; set; }

        #endregion

        #region Конструкторы

        /// <summary>
        /// Создает экземпляр класса <see cref="DataBaseUpdater"/>.
        /// </summary>
        /// <param name="scripts">Список скриптов обновления.</param>
        /// <param name="downloadDirectory">Папка загрузки обновлений.</param>
        /// <exception cref="ArgumentNullException">
        /// Параметр <paramref name="scripts"/> равен <b>null</b> (Nothing в Visual Basic).
        /// -или-
        /// Параметр <paramref name="downloadDirectory"/> равен <b>null</b> (Nothing в Visual Basic).
        /// </exception>
        public DataBaseUpdater(IEnumerable<UpdateScriptInformation> scripts, DownloadDirectory downloadDirectory)
        {
            _scripts = scripts ?? throw new ArgumentNullException(nameof(scripts));
            this.downloadDirectory = downloadDirectory ?? throw new ArgumentNullException(nameof(downloadDirectory));
        }

        #endregion

        #region Открытые методы

        /// <summary>
        /// Запускает процесс выполнения скриптов обновления.
        /// </summary>
        /// <param name="connectionString">Строка подключения к базе данных.</param>
        /// <param name="progressReporter">Интерфейс обратного вызова для отображения прогресса обновления.</param>
        /// <exception cref="UpdateException">
        /// Не удалось установить соединение с базой данных.
        /// -или-
        /// Не удалось обновить базу данных.
        /// </exception>
        public void Update(string connectionString, IProgress<int> progressReporter)
        {
            // The client is kept in a field for the duration of the update, because
            // GetDatabaseBuild and ExecuteCommandBatch use it.
            using (client = new DataBaseClient(connectionString))
            {
                try
                {
                    client.Connect();
                }
                catch (Exception e)
                {
                    throw new UpdateException(@"Не удалось установить соединение с базой данных. " + e.Message);
                }
                logger.Info($"Установлено соединение с базой данных {client.DataBaseName} на {client.SqlServer}.");
                var databaseBuild = GetDatabaseBuild();
                logger.Info(@"Номер сборки базы данных: " + databaseBuild);
                // ToArray forces every script file to be read and split now. A missing or
                // unreadable script therefore fails before the database is touched.
                var commands = CreateCommandList(_scripts, databaseBuild).ToArray();
                logger.Info($"Число инструкций для обновления базы данных: {commands.Length}");

                var databaseConfigurator = new DatabaseConfigurator(client);
                // Configuration runs before the transaction starts, because these ALTER DATABASE
                // settings cannot be changed inside a user transaction.
                databaseConfigurator.Configure();

                try
                {
                    ExecuteCommandBatch(commands, progressReporter);
                }
                catch (DbException e)
                {
                    // Only DbException is wrapped here; other exceptions from the batch propagate
                    // unchanged.
                    throw new UpdateException(@"Не удалось обновить базу данных. " + e.Message);
                }
            }
        }

        private int GetDatabaseBuild()
        {
            try
            {
                return client!.GetVersion().Build;
            }
            catch (SqlException e) when (e.Class == 16 && e.Number == 208 && ContinueWithoutVersion)
            {
                return 0;
            }
        }

        #endregion

        #region Закрытые методы

        /// <summary>
        /// Выполняет список инструкций Transact-SQL.
        /// </summary>
        /// <param name="commandList">Список выполняемых инструкций.</param>
        /// <param name="progressReporter">Интерфейс обратного вызова для отображения процесса выполнения инструкций.</param>
        /// <exception cref="SqlException">
        /// Произошла ошибка при выполнении инструкции Transact-SQL.
        /// </exception>
        private void ExecuteCommandBatch(CommandInformation[] commandList, IProgress<int> progressReporter)
        {
            var lastProgress = 0;
            // All statements from all scripts share one transaction, so a failure rolls back every
            // earlier script as well.
            client!.BeginTransaction();
            try
            {
                for (var index = 0; index < commandList.Length; index++)
                {
                    var command = commandList[index];
                    logger.Debug($"Выполнение инструкции #{index + 1} из {commandList.Length} (скрипт {command.Build}): {command.Text}");
                    try
                    {
                        client.ExecuteCommand(command.Text);
                    }
                    catch (SqlException ex)
                    {
                        // The failing text and build are attached to the exception for callers
                        // that catch it.
                        ex.Data["CommandText"] = command.Text;
                        ex.Data["ScriptBuild"] = command.Build;
                        // Severity 20 and above ends the connection; such errors are rethrown
                        // without this log entry.
                        if (ex.Class < 20)
                        {
                            logger.Error($"Ошибка при выполнении инструкции Transact-SQL. {ex.Message}\r\nНомер сборки скрипта:{command.Build}\r\nТекст инструкции:\r\n{command.Text}");
                        }
                        throw;
                    }
                    // Progress is the share of completed statements, truncated to an integer. With
                    // 3 statements it is 33, 66, 100. A report is sent only when the value
                    // changes, so at most 100 reports are sent however many statements there are.
                    var progress = (int)((index + 1d) / commandList.Length * 100);
                    if (progress != lastProgress)
                    {
                        progressReporter.Report(progress);
                        lastProgress = progress;
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    logger.Info(@"Запущен откат транзакции.");
                    client!.RollbackTransaction();
                    logger.Info(@"Транзакция откачена.");
                }
                catch (Exception error)
                {
                    // A rollback failure is only logged. The bare throw below rethrows the
                    // original statement error, not this one.
                    logger.Error(@"Ошибка отката транзакции. " + error.Message);
                }
                throw;
            }

            try
            {
                // With an empty list the loop never runs: an empty transaction is committed and no
                // progress is reported.
                client!.CommitTransaction();
            } catch (Exception e)
            {
                logger.Error(@"Ошибка фиксации транзакции. " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Разделяет скрипты на отдельные инструкции Transact-SQL.
        /// </summary>
        /// <param name="scriptList">Список скриптов обновления.</param>
        /// <param name="build">Номер сборки базы данных.</param>
        /// <returns>
        /// Список инструкций Transact-SQL.
        /// </returns>
        private IEnumerable<CommandInformation> CreateCommandList(IEnumerable<UpdateScriptInformation> scriptList, int build)
        {
            // Scripts run in ascending build order, and only those newer than the database. For
            // example, with database build 120 and scripts 118, 121 and 125, only 121 then 125
            // run.
            foreach (var script in scriptList.OrderBy(s => s.Build))
            {
                if (script.Build > build)
                {
                    string scriptText;
                    try
                    {
                        scriptText = ReadScriptFile(script);
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                    {
                        throw new UpdateException($@"Ошибка чтения скрипта изменений базы данных {script.Distribution.Location}. {e.Message}");
                    }
                    var scriptCommands = ParseScript(scriptText);
                    foreach (var scriptCommand in scriptCommands)
                        yield return new CommandInformation(scriptCommand, script.Build);
                }
            }
        }

        /// <summary>
        /// Разделяет скрипт на отдельные инструкции Transact-SQL.
        /// </summary>
        /// <param name="script">Скрипт инструкций Transact-SQL.</param>
        /// <returns>
        /// Возвращает массив инструкций Transact-SQL.
        /// </returns>
        private static string[] ParseScript(string script)
        {
            // Only a line whose trimmed text equals GO, in any case, splits batches. This includes
            // such a line inside a comment or a string literal. Lines within a batch are rejoined
            // with CRLF, and batches of whitespace only are dropped. For example, "A", "GO", "",
            // "go", "B" gives ["A", "B"].
            var commandList = new List<string>();
            using (var reader = new StringReader(script))
            {
                var line = "";
                var s = reader.ReadLine();
                while (s is not null)
                {
                    if (string.Compare(s.Trim(), BatchDelimeter, true) == 0)
                    {
                        if (line.Trim().Length > 0) 
                            commandList.Add(line);
                        line = "";
                    }
                    else
                    {
                        if (line.Length != 0) 
                            line += "\r\n";
                        line += s;
                    }
                    s = reader.ReadLine();
                }
                if (line.Trim().Length > 0) 
                    commandList.Add(line);
            }
            return commandList.ToArray();
        }

        /// <summary>
        /// Удаляет многострочные комментарии из скрипта.
        /// </summary>
        /// <param name="script">Скрипт для фильтрации.</param>
        /// <returns>
        /// Возвращает скрипт без многострочных комментариев.
        /// </returns>
        private static string RemoveMultilineComments(string script)
        {
            if (script is null)
                throw new ArgumentNullException(nameof(script));

            var stack = new Stack<int>();
            for (var i = 0; i < script.Length - 1; i++)
            {
                if (script[i] == '/' && script[i + 1] == '*')
                {
                    stack.Push(i);
                    i++;
                }
                else if (script[i] == '*' && script[i + 1] == '/')
                {
                    if (stack.Count == 0)
                        throw new ArgumentException($@"Отсутствует начало многострочного комментария. Ошибка в позиции {i}.");
                    var commentStart = stack.Pop();
                    script = script.Remove(commentStart, i - commentStart + 2);
                    i = commentStart + 1;
                }
            }
            if (stack.Count != 0)
                throw new ArgumentException($@"Ожидается конец многострочного комментария. Ошибка в позиции {stack.Peek()}.");
            return script;
        }

        /// <summary>
        /// Считывает текст скрипта обновления из папки загрузки.
        /// </summary>
        /// <returns>
        /// Возвращает текст скрипта обновления.
        /// </returns>
        /// <exception cref="IOException">
        /// Произошла ошибка при попытке открыть файл.
        /// </exception>
        /// <exception cref="UnauthorizedAccessException">
        /// Вызывающий объект не имеет необходимых разрешений.
        /// </exception>
        private string ReadScriptFile(UpdateScriptInformation script)
        {
            using (var stream = downloadDirectory.OpenDistributionFileStream(script.Distribution))
            {
                // StreamReader still honours a byte order mark if the file has one; UTF-8 is used
                // when there is none.
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        #endregion

        #region Внутренние классы

        /// <summary>
        /// Pairs each statement with the build of its script, for logging and error data.
        /// </summary>
        private class CommandInformation
        {
            public string Text { get; private set; }

            public int Build { get; private set; }

            public CommandInformation(string text, int build)
            {
                Text = text;
                Build = build;
            }

            public override string ToString()
            {
                return Text;
            }
        }

        #endregion
    }
}
