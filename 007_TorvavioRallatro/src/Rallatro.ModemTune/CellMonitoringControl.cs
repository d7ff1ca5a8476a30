/*
 * Shows a modem's signal monitoring in two charts, fed by a CellMonitoring worker created in the
 * constructor. Start stores the modem, attaches the info and signal-quality handlers, then starts
 * the worker. Readings then flow into the handlers: each quality reading adds a time-stamped point
 * to the upper chart, and each station snapshot redraws the lower chart. Stop aborts a busy
 * worker, clears both charts and detaches the handlers. UpdateCharts reads the modem field, so
 * Start must have run first.
 */
namespace Rallatro.Tools.ModemTune {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Представляет пользовательский элемент, отображающий уровень сигнала используемой базовой станции и мониторинг всех базовых станций.
    /// </summary>
    internal class CellMonitoringControl : UserControl {
        /// <summary>
        /// Raised only after the worker completes without an error; an error is rethrown instead.
        /// </summary>
        internal delegate void CellMonitoringCompletedEventHandler(object sender, EventArgs e);
        internal event CellMonitoringCompletedEventHandler Completed; 
        /// <summary>
        /// Passes each signal-quality reading on to the owner after it has been plotted.
        /// </summary>
        internal event CellMonitoring.SignalQualityReceivedEventHandler SignalQualityReceived;

        /// <summary>
        /// Assigned only by Start; UpdateCharts dereferences it without a null check.
        /// </summary>
        private GsmModem modem = null;
        private CellMonitoring cellMonitoring;

        /// <summary>
        /// Получает состояние, показывающее выполняется ли фоновый поток.
        /// </summary>
        public bool IsBusy {
            // Reports false when there is no monitoring object; otherwise it reports the worker's
            // own busy flag.
            get {
                if( this.cellMonitoring == null )
                    return false;

                return this.cellMonitoring.IsBusy;
            }
        }

        /// <summary>
        /// Read on every refresh, so toggling the button changes only points drawn afterwards.
        /// </summary>
        private bool showLabels {
            get { return this.showSignalLevelLabelButton.Checked; }
        }

        private bool showSignalPersent {
            get { return this.showSignalPersentButton.Checked; }
        }

        /// <summary>
        /// Представляет новый экземпляр контрола <see cref="CellMonitoringControl"/> 
        /// </summary>
        public CellMonitoringControl() {
            InitializeComponent();
            this.cellMonitoring = new CellMonitoring( this );
            // Completed is attached once, here, while the data events are attached in Start and
            // detached in Stop.
            this.cellMonitoring.Completed += new CellMonitoring.CellMonitoringCompletedEventHandler( cellMonitoring_Completed );
        }

        /// <summary>
        /// Обновляет информационные графики об уровне сигналов базовых станций, согласно текущему модему или выводит информационное сообщение.
        /// </summary>
        public void UpdateCharts() {
            // The checks run in a fixed order: no model, then unsupported or non-GSM, then no
            // command. Each failing check clears the charts and shows its message. When every
            // check passes, nothing is changed.
            if( this.modem.Type == null ) {
                this.ResetCellMonitoringChart();
                this.noSupportedLabel.Text = "Выберите модель модема.";
                this.noSupportedLabel.Visible = true;
                return;
            }

            if( !this.modem.Type.IsGsmModem || !this.modem.Type.CellMonitoringSupported ) {
                this.ResetCellMonitoringChart();
                this.noSupportedLabel.Text = "Модем не поддерживает мониторинг принимаемых сигналов.";
                this.noSupportedLabel.Visible = true;
                return;
            }

            // The monitoring command is found by an exact match on its Title, taking the first
            // match.
            var command = this.modem.Type.Commands.Where( x => x.Title == "CellMonitoring" ).FirstOrDefault();
            if( command == null ) {
                this.ResetCellMonitoringChart();
                this.noSupportedLabel.Text = "Для модема не описана команда мониторинга принимаемых сигналов.\r\nОбратитесь к разработчикам для добавления команды.";
                this.noSupportedLabel.Visible = true;
            }
        }

        /// <summary>
        /// Запускает мониторинг уровня сигнала станций.
        /// </summary>
        /// <param name="modem">Модем.</param>
        public void Start( GsmModem modem ) {
            if( modem == null )
                throw new ArgumentNullException( "modem" );

            this.modem = modem;

            // Each call adds one more subscription, and Stop removes one. Two Start calls without
            // a Stop in between would handle every reading twice.
            this.cellMonitoring.CellMonitoringInfoReceived += new CellMonitoring.CellMonitoringInfoReceivedEventHandler( this.cellMonitoring_CellMonitoringInfoReceived );
            this.cellMonitoring.SignalQualityReceived += new CellMonitoring.SignalQualityReceivedEventHandler( cellMonitoring_SignalQualityReceived );

            // Unlike UpdateCharts, this path neither checks IsGsmModem nor clears the charts. It
            // also hides no earlier message when the checks pass.
            if( this.modem.Type == null ) {
                this.noSupportedLabel.Text = "Выберите модель модема.";
                this.noSupportedLabel.Visible = true;
            }
            else {
                if( !this.modem.Type.CellMonitoringSupported ) {
                    this.noSupportedLabel.Text = "Модем не поддерживает мониторинг принимаемых сигналов.";
                    this.noSupportedLabel.Visible = true;
                }

                var command = this.modem.Type.Commands.Where( x => x.Title == "CellMonitoring" ).FirstOrDefault();
                if( command == null ) {
                    this.noSupportedLabel.Text = "Для модема не описана команда мониторинга принимаемых сигналов.\r\nОбратитесь к разработчикам для добавления команды.";
                    this.noSupportedLabel.Visible = true;
                }
            }

            // Monitoring is started even when one of the messages above was shown.
            this.cellMonitoring.StartMonitoring( this.modem );
        }

        /// <summary>
        /// Останавливает мониторинг и сбрасывает информационные элементы.
        /// </summary>
        public void Stop() {
            // Abort is only called on a busy worker. The charts are then cleared whether or not a
            // run was in progress.
            if( this.cellMonitoring.IsBusy )
                this.cellMonitoring.Abort();

            this.ResetCellMonitoringChart();
            // A newly built delegate still unsubscribes the earlier one, because delegate equality
            // compares the target and the method.
            this.cellMonitoring.CellMonitoringInfoReceived -= new CellMonitoring.CellMonitoringInfoReceivedEventHandler( this.cellMonitoring_CellMonitoringInfoReceived );
            this.cellMonitoring.SignalQualityReceived -= new CellMonitoring.SignalQualityReceivedEventHandler( cellMonitoring_SignalQualityReceived );
        }

        private void cellMonitoring_Completed( object sender, RunWorkerCompletedEventArgs e ) {
            // Wrapping the worker's error keeps it as the inner exception; Completed is not raised
            // in that case.
            if( e.Error != null )
                throw new Exception( "Произошла ошибка во время мониторинга станций.", e.Error );

            if( this.Completed != null )
                this.Completed( this, EventArgs.Empty );
        }

        private void cellMonitoring_SignalQualityReceived( GsmSignal signal ) {
            // X is the local time, shown by the axis as mm:ss. Points accumulate until
            // ResetCellMonitoringChart clears them.
            this.signalQualityChart.Series[0].Points.AddXY( DateTime.Now, signal.PersentLevel );

            if( this.SignalQualityReceived != null )
                this.SignalQualityReceived( signal );
        }

        private void cellMonitoring_CellMonitoringInfoReceived( Dictionary<string, GsmSignalExtended> stationSignalLevels, string baseStationCode ) {
            this.RefreshCellMonitoringChart( stationSignalLevels, baseStationCode );
        }

        /// <summary>
        /// Hides the message and empties both series, but leaves the lower chart's Y-axis maximum
        /// as it is.
        /// </summary>
        private void ResetCellMonitoringChart() {
            this.noSupportedLabel.Visible = false;
            this.cellMonitoringChart.Series[0].Points.Clear();
            this.signalQualityChart.Series[0].Points.Clear();
        }

        private void RefreshCellMonitoringChart( Dictionary<string, GsmSignalExtended> stationSignalLevels, string baseStationCode ) {
            // With an empty snapshot the message is shown, the series is cleared and the loop adds
            // nothing, so the chart stays blank.
            if( stationSignalLevels.Count == 0 ) {
                this.noSupportedLabel.Text = "Нет данных по принимаемым сигналам или ошибка выполнения команды.";
                this.noSupportedLabel.Visible = true;
            }
            else
                this.noSupportedLabel.Visible = false;

            this.cellMonitoringChart.Series[0].Points.Clear();

            // Every snapshot rebuilds the series from scratch. Each station becomes one point
            // labelled "№" plus its code, and the serving station gets a 3-pixel black border.
            foreach( var stationSignalLevel in stationSignalLevels.Keys ) {
                float persentLevel = stationSignalLevels[stationSignalLevel].PersentLevel;
                int index = this.cellMonitoringChart.Series[0].Points.AddXY( "№" + stationSignalLevel, persentLevel );
                if( stationSignalLevel == baseStationCode ) {
                    this.cellMonitoringChart.Series[0].Points[index].BorderWidth = 3;
                    this.cellMonitoringChart.Series[0].Points[index].BorderColor = Color.Black;
                }

                // These colours match the legend items built in InitializeComponent: light blue
                // for GSM-900, darker blue for GSM-1800 and gray for an unknown band.
                if( stationSignalLevels[stationSignalLevel].RangeChannel == RangeChannel.GSM900 )
                    this.cellMonitoringChart.Series[0].Points[index].Color = Color.FromArgb( 111, 184, 255 );

                else if( stationSignalLevels[stationSignalLevel].RangeChannel == RangeChannel.GSM1800 )
                    this.cellMonitoringChart.Series[0].Points[index].Color = Color.FromArgb( 30, 144, 255 );

                else
                    this.cellMonitoringChart.Series[0].Points[index].Color = Color.LightGray;

                // The label shows the percent or the dBm value, rounded to a whole number by the
                // "N0" format.
                if( this.showLabels ) {
                    if( this.showSignalPersent )
                        this.cellMonitoringChart.Series[0].Points[index].Label = stationSignalLevels[stationSignalLevel].PersentLevel.ToString( "N0" ) + "%";
                    else
                        this.cellMonitoringChart.Series[0].Points[index].Label = stationSignalLevels[stationSignalLevel].dBmLevel.ToString( "N0" ) + "dBm";
                    this.cellMonitoringChart.Series[0].Points[index].LabelBackColor = Color.White;
                    this.cellMonitoringChart.Series[0].Points[index].Font = new Font( "Arial", 8, FontStyle.Bold );
                }

                // The maximum is only ever raised here, starting from the designer's 30. Any point
                // within 10 of the top raises it to the next rounded ten plus 10.
                this.cellMonitoringChart.ChartAreas[0].AxisY.Minimum = 0;
                if( ( persentLevel + 10 ) > this.cellMonitoringChart.ChartAreas[0].AxisY.Maximum ) {
                    // Example: a level of 47 gives 57, which is above 30, so Round(4.7)=5 and the
                    // maximum becomes 60. A level of 95 gives Round(9.5)=10, so 110 is capped to
                    // 100.
                    this.cellMonitoringChart.ChartAreas[0].AxisY.Maximum = Math.Round( ( persentLevel / 10 ), 0 ) * 10 + 10;
                    if( this.cellMonitoringChart.ChartAreas[0].AxisY.Maximum > 100 )
                        this.cellMonitoringChart.ChartAreas[0].AxisY.Maximum = 100;
                }
            }
        }

        /// <summary>
        /// Очищает все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">Значение <c>true</c>, если управляемые ресурсы следует удалить; в противном случае — значение <c>false</c>.</param>
        protected override void Dispose( bool disposing ) {
            // The data handlers are detached before the worker is disposed, so no late reading
            // reaches a control that is being torn down.
            if( disposing && ( this.components != null ) ) {
                this.components.Dispose();
            }

            if( this.cellMonitoring != null ) {
                this.cellMonitoring.CellMonitoringInfoReceived -= new CellMonitoring.CellMonitoringInfoReceivedEventHandler( this.cellMonitoring_CellMonitoringInfoReceived );
                this.cellMonitoring.SignalQualityReceived -= new CellMonitoring.SignalQualityReceivedEventHandler( cellMonitoring_SignalQualityReceived );
                this.cellMonitoring.Dispose();
            }

            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.LegendItem legendItem1 = new System.Windows.Forms.DataVisualization.Charting.LegendItem();
            System.Windows.Forms.DataVisualization.Charting.LegendItem legendItem2 = new System.Windows.Forms.DataVisualization.Charting.LegendItem();
            System.Windows.Forms.DataVisualization.Charting.LegendItem legendItem3 = new System.Windows.Forms.DataVisualization.Charting.LegendItem();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.signalQualityChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.cellMonitoringChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.noSupportedLabel = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.showSignalLevelLabelButton = new System.Windows.Forms.ToolStripButton();
            this.showSignalPersentButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.signalQualityChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cellMonitoringChart)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // signalQualityChart
            // 
            this.signalQualityChart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.signalQualityChart.BackColor = System.Drawing.SystemColors.Control;
            this.signalQualityChart.BorderlineColor = System.Drawing.Color.Black;
            chartArea1.AxisX.LabelStyle.Format = "{0:mm:ss}";
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.Title = "Время (мин:сек)";
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.Maximum = 100D;
            chartArea1.AxisY.Minimum = 0D;
            chartArea1.AxisY.Title = "Сигнал, %";
            chartArea1.Name = "ChartArea1";
            this.signalQualityChart.ChartAreas.Add( chartArea1 );
            this.signalQualityChart.Location = new System.Drawing.Point( -2, 3 );
            this.signalQualityChart.Name = "signalQualityChart";
            series1.BorderWidth = 2;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            series1.Name = "Series1";
            series1.XValueMember = "Time";
            series1.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Time;
            series1.YValueMembers = "PercentSignalLevel";
            series1.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Single;
            this.signalQualityChart.Series.Add( series1 );
            this.signalQualityChart.Size = new System.Drawing.Size( 450, 140 );
            this.signalQualityChart.TabIndex = 0;
            this.signalQualityChart.Text = "chart1";
            title1.Name = "Title1";
            title1.Text = "Уровень сигнала используемой базовой станции";
            this.signalQualityChart.Titles.Add( title1 );
            // 
            // cellMonitoringChart
            // 
            this.cellMonitoringChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cellMonitoringChart.BackColor = System.Drawing.SystemColors.Control;
            this.cellMonitoringChart.BorderlineColor = System.Drawing.Color.Black;
            chartArea2.AxisX.MajorGrid.Enabled = false;
            chartArea2.AxisX.Title = "Базовые станции";
            chartArea2.AxisY.MajorGrid.Enabled = false;
            chartArea2.AxisY.Maximum = 30D;
            chartArea2.AxisY.Minimum = 0D;
            chartArea2.AxisY.Title = "Сигнал, %";
            chartArea2.Name = "ChartArea1";
            this.cellMonitoringChart.ChartAreas.Add( chartArea2 );
            legend1.Alignment = System.Drawing.StringAlignment.Center;
            legendItem1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            legendItem1.Name = "GSM-1800";
            legendItem1.ToolTip = "Диапазон GSM-1800";
            legendItem2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(184)))), ((int)(((byte)(255)))));
            legendItem2.Name = "GSM-900";
            legendItem2.ToolTip = "Диапазон GSM-900";
            legendItem3.Color = System.Drawing.Color.LightGray;
            legendItem3.Name = "Неизвестно";
            legendItem3.ToolTip = "Диапазон неизвестен";
            legend1.CustomItems.Add( legendItem1 );
            legend1.CustomItems.Add( legendItem2 );
            legend1.CustomItems.Add( legendItem3 );
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Top;
            legend1.Name = "Legend1";
            this.cellMonitoringChart.Legends.Add( legend1 );
            this.cellMonitoringChart.Location = new System.Drawing.Point( -2, 141 );
            this.cellMonitoringChart.Name = "cellMonitoringChart";
            series2.ChartArea = "ChartArea1";
            series2.IsVisibleInLegend = false;
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            series2.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.String;
            series2.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Single;
            this.cellMonitoringChart.Series.Add( series2 );
            this.cellMonitoringChart.Size = new System.Drawing.Size( 450, 160 );
            this.cellMonitoringChart.TabIndex = 1;
            this.cellMonitoringChart.Text = "chart2";
            title2.Name = "Title1";
            title2.Text = "Уровень сигнала со всех базовых станций";
            this.cellMonitoringChart.Titles.Add( title2 );
            // 
            // noSupportedLabel
            // 
            this.noSupportedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noSupportedLabel.BackColor = System.Drawing.Color.White;
            this.noSupportedLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.noSupportedLabel.Location = new System.Drawing.Point( 54, 208 );
            this.noSupportedLabel.Name = "noSupportedLabel";
            this.noSupportedLabel.Size = new System.Drawing.Size( 339, 68 );
            this.noSupportedLabel.TabIndex = 2;
            this.noSupportedLabel.Text = "label1";
            this.noSupportedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.noSupportedLabel.Visible = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.showSignalLevelLabelButton,
            this.showSignalPersentButton} );
            this.toolStrip1.Location = new System.Drawing.Point( 369, 1 );
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size( 80, 25 );
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // showSignalLevelLabelButton
            // 
            this.showSignalLevelLabelButton.Checked = true;
            this.showSignalLevelLabelButton.CheckOnClick = true;
            this.showSignalLevelLabelButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showSignalLevelLabelButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showSignalLevelLabelButton.Image = global::Rallatro.Tools.ModemTune.Properties.Resources.showLables;
            this.showSignalLevelLabelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showSignalLevelLabelButton.Name = "showSignalLevelLabelButton";
            this.showSignalLevelLabelButton.Size = new System.Drawing.Size( 23, 22 );
            this.showSignalLevelLabelButton.Text = "Отображать подписи на графике";
            // 
            // showSignalPersentButton
            // 
            this.showSignalPersentButton.Checked = true;
            this.showSignalPersentButton.CheckOnClick = true;
            this.showSignalPersentButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showSignalPersentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showSignalPersentButton.Image = global::Rallatro.Tools.ModemTune.Properties.Resources.showSignalPersent;
            this.showSignalPersentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showSignalPersentButton.Name = "showSignalPersentButton";
            this.showSignalPersentButton.Size = new System.Drawing.Size( 23, 22 );
            this.showSignalPersentButton.Text = "Отображать уровень сигнала в процентах";
            // 
            // CellMonitoringControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.toolStrip1 );
            this.Controls.Add( this.noSupportedLabel );
            this.Controls.Add( this.cellMonitoringChart );
            this.Controls.Add( this.signalQualityChart );
            this.Name = "CellMonitoringControl";
            this.Size = new System.Drawing.Size( 447, 304 );
            ((System.ComponentModel.ISupportInitialize)(this.signalQualityChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cellMonitoringChart)).EndInit();
            this.toolStrip1.ResumeLayout( false );
            this.toolStrip1.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Holds designer components and is disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Upper line chart: percent level of the serving station over time, with a fixed 0–100 Y
        /// axis.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart signalQualityChart;
        /// <summary>
        /// Lower chart: one point per station in the latest snapshot, coloured by band.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart cellMonitoringChart;
        private System.Windows.Forms.Label noSupportedLabel;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton showSignalLevelLabelButton;
        private System.Windows.Forms.ToolStripButton showSignalPersentButton;
    }
}
