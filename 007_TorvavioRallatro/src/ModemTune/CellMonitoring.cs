/*
 * Polls a GSM modem on a background worker about once a second, reporting overall signal quality
 * and, when the modem type allows it, the levels of the serving and neighbouring cells.
 * StartMonitoring stores the modem and starts the worker. The worker enables cell monitoring and
 * then loops, running RefreshSignalQuality and RefreshCellMonitoring until Abort requests
 * cancellation. Vendor-specific responses (+CCED, ^SMONC, +CENG, #MONI, CNSVSQ) are parsed into
 * one dictionary keyed by station code. That dictionary lives for the whole object: entries are
 * added or updated, and Level is zeroed before each parse, but no entry is removed. Both events
 * are raised on the owner control's thread through Invoke.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Rallatro.Utils;

namespace Rallatro.Tools.ModemTune
{
    class CellMonitoring : IDisposable
    {
        /// <summary>
        /// Runs the polling loop in DoWork; cancellation is cooperative and is requested only
        /// through Abort.
        /// </summary>
        private BackgroundWorker cellMonitoringWorker;
        /// <summary>
        /// Assigned by StartMonitoring and read both by the worker thread and by Abort on the
        /// caller's thread.
        /// </summary>
        private GsmModem modem;
        /// <summary>
        /// Used only for InvokeRequired/Invoke, so handlers of both data events run on this
        /// control's thread.
        /// </summary>
        private Control parent;

        /// <summary>
        /// Событие отправки сигнала
        /// </summary>
        /// <param name="signal"></param>
        internal delegate void SignalQualityReceivedEventHandler(GsmSignal signal);
        /// <summary>
        /// Raised once per poll, and also with a zero GsmSignal whenever a modem command throws
        /// ExecuteCommandException.
        /// </summary>
        internal event SignalQualityReceivedEventHandler SignalQualityReceived;
        internal delegate void CellMonitoringInfoReceivedEventHandler(System.Collections.Generic.Dictionary<string, GsmSignalExtended> stationSignalLevels, string baseStationCode);
        /// <summary>
        /// Handlers receive the same dictionary instance every time, which the worker mutates again
        /// on the next poll.
        /// </summary>
        internal event CellMonitoringInfoReceivedEventHandler CellMonitoringInfoReceived;

        internal delegate void CellMonitoringCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e);
        /// <summary>
        /// Forwarded from RunWorkerCompleted; because DoWork sets e.Cancel on every normal exit,
        /// Cancelled is true unless DoWork threw.
        /// </summary>
        internal event CellMonitoringCompletedEventHandler Completed;

        /// <summary>
        /// Получает признак выполнения мониторинга
        /// </summary>
        public bool IsBusy { get { return cellMonitoringWorker.IsBusy; } }
        /// <summary>
        /// Maps station code to its latest signal; it keeps entries from earlier polls, including
        /// cells no longer reported, with Level reset to 0.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, GsmSignalExtended> stationSignalLevels = new System.Collections.Generic.Dictionary<string, GsmSignalExtended>();
        /// <summary>
        /// Code of the serving cell. The +CCED and +CENG parsers keep the previous value when the
        /// response gives an empty code, but ^SMONC overwrites it unconditionally.
        /// </summary>
        private string baseStationCode = "";

        /// <summary>
        /// Конструктор. Создает поток выполнения мониторинга
        /// </summary>
        internal CellMonitoring(Control owner)
        {
            if( owner == null )
                throw new ArgumentNullException("owner");
            
            parent = owner;
            cellMonitoringWorker = new BackgroundWorker();
            cellMonitoringWorker.DoWork += new DoWorkEventHandler( cellMonitoringWorker_DoWork );
            cellMonitoringWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler( cellMonitoringWorker_RunWorkerCompleted );
            // Without this, CancelAsync in Abort would throw instead of setting
            // CancellationPending, which the loop polls.
            cellMonitoringWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Прерывает выполнение
        /// </summary>
        internal void Abort()
        {
            // CancelAsync only sets a flag, so the worker may still finish its current command and
            // sleep, while levels are reset and monitoring is disabled here at once.
            cellMonitoringWorker.CancelAsync();
            ResetStationSignalLevels();
            // Only modems with a non-null Type receive the disable command, mirroring the enable
            // step in DoWork.
            if (modem.Type != null)
            {
                try
                {
                    modem.DisableCellMonitoring();
                }
                catch (ExecuteCommandException e)
                {
                    AppLogger.LogError(e.Message);
                }
            }
        }

        /// <summary>
        /// Начинает цикл получения текущего значения сигнала
        /// </summary>
        /// <param name="modem"></param>
        internal void StartMonitoring(GsmModem modem )
        {
            if ( modem == null )
                throw new Exception( "modem" );

            this.modem = modem;

            // If the worker is already running, only the modem reference changes; the loop reads
            // the field, so it uses the new modem on its next command.
            if (!IsBusy)
            {
                cellMonitoringWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Завершение мониторинга
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cellMonitoringWorker_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            if ( Completed != null )
                Completed(sender, e);
        }

        /// <summary>
        /// Цикл получения текущего значения сигнала
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cellMonitoringWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // A failed enable reports a zero signal and is logged, but the loop still starts and
            // keeps polling signal quality.
            if (modem.Type != null)
            {
                try
                {
                    modem.EnableCellMonitoring();
                }
                catch (ExecuteCommandException error)
                {
                    OnSignalQualityReceived(new GsmSignal(0.0f, null));
                    AppLogger.LogError(error.Message);
                }
            }

            // Each pass runs the signal query, a cancellation check, the optional cell query,
            // another check and then a one-second sleep, so a cancel is seen within about one
            // pass.
            do
            {
                RefreshSignalQuality();

                if ( cellMonitoringWorker.CancellationPending )
                {
                    e.Cancel = true;
                    return;
                }

                if (modem.Type != null)
                {
                    if (modem.Type.CellMonitoringSupported)
                    {
                        // Beyond the CellMonitoringSupported flag, the modem type must also define
                        // a command titled "CellMonitoring", or the cell query is skipped.
                        if (modem.Type.Commands.Where(x => x.Title == "CellMonitoring").FirstOrDefault() != null)
                        {
                            RefreshCellMonitoring();
                        }
                    }

                    if (cellMonitoringWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // A cancel requested during this sleep is noticed by the while condition after
                // waking.
                System.Threading.Thread.Sleep(1000);
            }
            while (!cellMonitoringWorker.CancellationPending);

            // Reached when the loop condition ends it; Cancel is set here too, so every normal
            // exit reports cancellation.
            e.Cancel = true;
        }

        private void RefreshSignalQuality()
        {
            // On failure rawValue stays empty, so listeners get a zero signal twice for that poll:
            // once from the catch and once below.
            string rawValue = "";
            try
            {
                rawValue = modem.SendSignalQualityCommand();   
            }
            catch (ExecuteCommandException error)
            {
                OnSignalQualityReceived(new GsmSignal(0.0f, null));
                AppLogger.LogError(error.Message);
            }
            GsmSignal signal = new GsmSignal(0.0f, null);
            // Any response without "+CSQ", including an empty one, is reported as a zero signal.
            if( rawValue.Contains("+CSQ") )
                signal = CommandResponseParser.ParseSignalQualityAnswer( rawValue );
            
            OnSignalQualityReceived( signal );
        }

        /// <summary>
        /// Each marker is checked independently; if a response holds several, each matching parser
        /// runs and each zeroes all levels before adding its own.
        /// </summary>
        private void RefreshCellMonitoring()
        {
            string rawValue = "";
            try
            {
                rawValue = modem.SendSellMonitoringCommand();
                if( rawValue.Contains("+CCED") )
                {
                    ParseCCEDSellMonitoringAnswer(rawValue);
                }
                if( rawValue.Contains("^SMONC") )
                {
                    ParseSMONCSellMonitoringAnswer( rawValue );
                }
                if( rawValue.Contains("+CENG") )
                {
                    ParseCENGSellMonitoringAnswer( rawValue );
                }
                if ( rawValue.Contains("#MONI") )
                {
                    ParseMoniSellMonitoringAnswer( rawValue );
                }
                if (rawValue.Contains("AT+CNSVSQ"))
                {
                    ParseCnsvsqSellMonitoringAnswer(rawValue);
                }
            }
            catch (ExecuteCommandException)
            {
                // On a command failure all levels are zeroed, but listeners are still notified
                // below with the dictionary.
                ResetStationSignalLevels();
            }
            OnCellMonitoringInfoReceived( stationSignalLevels, baseStationCode );
        }

        private void ParseCCEDSellMonitoringAnswer(string text)
        {
            ResetStationSignalLevels();
            // The values group contains only letters, digits and commas, so the match stops at the
            // first space, sign or quote.
            Regex re = new Regex("\\+CCED: (?<values>[0-9,a-zA-Z]+)");
            Match mat = re.Match(text);
            if (mat.Success)
            {
                string[] values = mat.Groups["values"].Value.Split( ',' );
                // The layout is 13 serving-cell fields followed by 7 per neighbour. For 27 values:
                // (27-13)/7+1 = 3 cells. Integer division truncates toward zero, so 7 to 12 values
                // give 1 cell and 6 values give (-7)/7+1 = 0, which returns.
                int cellNumber = (values.Length - 13) / 7 + 1;
                if ( cellNumber <= 0 )
                    return;

                string stationCode = values[4];
                if ( stationCode != "" )
                    baseStationCode = stationCode;
                int signalLevel = values[6] == "" ? 0 : int.Parse( values[6] );
                AddGsmSignalInfo( stationCode, signalLevel, null, 0 );

                // Neighbour i starts at offset 13+i*7, with its code at +4 and its level at +6; no
                // channel is given, so 0 is stored.
                for (int i = 0; i < cellNumber - 1; i++)
                {
                    stationCode = values[13 + i * 7 + 4];
                    signalLevel = values[13 + i * 7 + 6] == "" ? 0 : int.Parse(values[13 + i * 7 + 6]);
                    AddGsmSignalInfo(stationCode, signalLevel, null, 0);
                }
            }
        }

        private void ParseSMONCSellMonitoringAnswer(string text)
        {
            ResetStationSignalLevels();
            Regex re = new Regex("\\^SMONC: (?<values>[0-9,a-zA-Z]+)");
            Match mat = re.Match(text);
            if (mat.Success)
            {
                string[] values = mat.Groups["values"].Value.Split(',');
                // There are 9 fields per cell, and any leftover fields are ignored. For 18 values,
                // the second cell reads its code, channel and level at indices 13, 14 and 15.
                int cellNumber = values.Length / 9;
                if (cellNumber <= 0)
                    return;

                string stationCode = "";
                int signalLevel;
                int channelNumber;
                for (int i = 0; i < cellNumber; i++)
                {
                    stationCode = values[i * 9 + 4];
                    // The first block is the serving cell and sets baseStationCode even when its
                    // code is empty.
                    if ( i == 0 )
                        baseStationCode = stationCode;
                    signalLevel = values[i * 9 + 6] == "" ? 0 : int.Parse(values[i * 9 + 6]);
                    channelNumber = values[i * 9 + 5] == "" ? 0 : int.Parse(values[i * 9 + 5]);
                    AddGsmSignalInfo( stationCode, signalLevel, null, channelNumber);
                }
            }
        }

        private void ParseCENGSellMonitoringAnswer(string text)
        {
            ResetStationSignalLevels();
            // Matches lines like +CENG: n,"...". The first match is the serving cell, with the
            // channel at 0, the level at 1 and the code at 5; later matches describe neighbours.
            Regex re = new Regex("\\+CENG:[\\s]?[0-9],\"(?<values>[0-9,a-zA-Z\\?]+)\"");
            Match mat = re.Match(text);
            if (mat.Success)
            {
                string[] values = mat.Groups["values"].Value.Split(',');
                string stationCode = values[5];
                if( stationCode != "" )
                    baseStationCode = stationCode;
                // An unknown "??" serving level stops the parse after baseStationCode is updated,
                // so no cell is added for this response.
                if (values[1] == "??")
                    return;
                int signalLevel = values[1] == "" ? 0 : int.Parse(values[1]) ;
                int channelNumber = values[0] == "" ? 0 : int.Parse( values[0] );
                AddGsmSignalInfo( stationCode, signalLevel, null, channelNumber);
                mat = mat.NextMatch();
                while (mat.Success)
                {
                    values = mat.Groups["values"].Value.Split(',');
                    //Первый параметр - код соты, второй - уровень сигнала.
                    if (values[2] != "??" && values[1] != "??")
                    {
                        // For neighbour lines the code is taken from index 2, the level from index
                        // 1 and the channel from index 0.
                        stationCode = values[2];
                        signalLevel = values[1] == "" ? 0 : int.Parse(values[1]);
                        channelNumber = values[0] == "" ? 0 : int.Parse(values[0]);
                        AddGsmSignalInfo( stationCode, signalLevel, null, channelNumber );
                    }
                    mat = mat.NextMatch();
                }
            }
        }

        private void ParseMoniSellMonitoringAnswer(string text)
        {
            ResetStationSignalLevels();
            Regex re = new Regex("#MONI: (?<value>[a-zA-Z0-9- ]+)");
            Match mat = re.Match(text);
            if ( mat.Success )
            {
                // The first #MONI match is skipped; only the matches after it are parsed, as
                // space-separated fields.
                mat = mat.NextMatch();
                while (mat.Success)
                {
                    string[] values = mat.Groups["value"].Value.Split( ' ');
                    if (values[5] != "??" && values[1] != "??")
                    {
                        string stationCode = values[1];
                        // Only the first signed integer inside field 5 is kept as dBm; an empty
                        // field gives -113.
                        int signalLevel = values[5] == "" ? -113 : int.Parse( Regex.Match( values[5], "-?[0-9]+" ).Value );
                        int channelNumber = values[4] == "" ? 0 : int.Parse( values[4] );
                        // The level goes in as the dBm argument with Level 0, so an existing
                        // entry's dBmLevel is updated.
                        AddGsmSignalInfo(stationCode, 0.0f, signalLevel, channelNumber);
                    }
                    mat = mat.NextMatch();
                };
            }
        }

        private void ParseCnsvsqSellMonitoringAnswer(string text)
        {
            // Triggered by "AT+CNSVSQ" in the raw text; each arfcn/bsic/dBm triple becomes one
            // entry keyed by bsic.
            ResetStationSignalLevels();
            Regex re = new Regex("arfcn: (?<arfcn>[0-9]+),bsic: (?<bsic>[0-9]+),dBm: (?<dBm>[-0-9]+)");
            Match mat = re.Match(text);
            for (; mat.Success; mat = mat.NextMatch())
            {
                string stationCode = mat.Groups["bsic"].Value;
                int signalLevel = mat.Groups["dBm"].Value == "" ? -113 : int.Parse( mat.Groups["dBm"].Value);
                int channelNumber = mat.Groups["arfcn"].Value == "" ? 0 : int.Parse( mat.Groups["arfcn"].Value );
                AddGsmSignalInfo(stationCode, 0.0f, signalLevel, channelNumber);
            }
        }

        /// <summary>
        /// Merges one reading into stationSignalLevels. An empty code is ignored. An existing entry
        /// is updated in place, keeping its old dBmLevel when signalLeveldBm is null; otherwise a
        /// new GsmSignalExtended is stored.
        /// </summary>
        private void AddGsmSignalInfo(string stationCode, float signalLevel, float? signalLeveldBm, int channelNumber)
        {
            //Если код несуществующий, то ничего не делаем.
            if (stationCode == "")
                return;
            //Проверяем наличие запись с таким кодом в списке
            if (stationSignalLevels.Keys.Contains(stationCode))
            {
                stationSignalLevels[stationCode].Level = signalLevel;
                stationSignalLevels[stationCode].ChannelNumber = channelNumber;
                if (signalLeveldBm != null)
                {
                    stationSignalLevels[stationCode].dBmLevel = (float)signalLeveldBm;
                }
            }
            else
            {
                GsmSignalExtended signal = new GsmSignalExtended(signalLevel, signalLeveldBm, stationCode, channelNumber);
                stationSignalLevels[stationCode] = signal;
            }
        }

        private void OnSignalQualityReceived( GsmSignal signal )
        {
            // Invoke is synchronous, so the worker waits here until the UI handler returns.
            if ( parent.InvokeRequired )
                parent.Invoke( new SignalQualityReceivedEventHandler( OnSignalQualityReceived ), signal );
            else
                if ( SignalQualityReceived != null )
                    SignalQualityReceived( signal );
        }

        /// <summary>
        /// Marshals in the same way as OnSignalQualityReceived; the dictionary passed across is the
        /// live field, not a snapshot.
        /// </summary>
        private void OnCellMonitoringInfoReceived(System.Collections.Generic.Dictionary<string, GsmSignalExtended> stationSignalLevels, string baseStationCode)
        {
            if ( parent.InvokeRequired )
                parent.Invoke( new CellMonitoringInfoReceivedEventHandler( OnCellMonitoringInfoReceived ), stationSignalLevels, baseStationCode );
            else
                if ( CellMonitoringInfoReceived != null )
                    CellMonitoringInfoReceived( stationSignalLevels, baseStationCode );
        }

        private void ResetStationSignalLevels()
        {
            // Only Level is cleared; ChannelNumber and dBmLevel keep their last values, and the
            // keys themselves remain.
            foreach (var k in stationSignalLevels.Keys.ToList())
            {
                stationSignalLevels[k].Level = 0;
            }
        }

        /// <summary>
        /// Освобождает ресурсы класса
        /// </summary>
        public void Dispose()
        {
            // Only the worker is disposed; stopping the loop and disabling cell monitoring are
            // done by Abort.
            if( cellMonitoringWorker != null )
                cellMonitoringWorker.Dispose();
        }
    }
}
