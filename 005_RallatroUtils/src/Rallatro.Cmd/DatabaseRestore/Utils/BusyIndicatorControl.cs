using System;
using System.Windows.Forms;
using System.Drawing;

namespace Rallatro.Common
{
    /// <summary>
    /// Элемент управления для индикации проводимых операций в окне
    /// </summary>
    public class BusyIndicatorControl : IDisposable
    {
        /// <summary>
        /// Возвращает родительский элемент управления для 
        /// индикатора проведения операции
        /// </summary>
        /// <remarks>
        /// Устанавливается конструктором класса. 
        /// Не может быть <see langword="null"/>, иначе выбрасывается <see cref="ArgumentNullException"/>
        /// </remarks>
        public Control Parent
        {
            get { return panelControl.Parent; }
        }

        /// <summary>
        /// Возвращает или задает значение, указывающее, видим ли элемент управления
        /// индикатора проведения операции.
        /// </summary>
        public bool Visible
        {
            get { return panelControl.Visible; }
            set
            {
                if (value)
                {
                    Show();
                }
                else
                {
                    Hide();
                }
            }
        }
        /// <summary>
        /// Возвращает и задает сообщение для вывода на пользовательский интерфейс
        /// </summary>
        public string Message
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        private bool showProgressBar = false;
        /// <summary>
        /// Возвращает или задает значение, указывающее, отображается ли индикатор проведения операции.
        /// </summary>
        public bool ShowProgressBar
        {
            get
            {
                return showProgressBar;
            }
            set
            {
                showProgressBar = value;
                progressBar.Visible = value;
                // A 15-pixel label leaves room for the progress bar at y=25. Without the bar, 40
                // pixels fills the 50-pixel panel minus the 5-pixel margins.
                label.Size = new Size(panelControl.Width - 30, value ? 15 : 40);
            }
        }

        private bool showCancelButton = false;
        /// <summary>
        /// Возвращает или задает значение, указывающее, отображается ли кнопка отмены операции.
        /// </summary>
        public bool ShowCancelButton
        {
            get
            {
                return showCancelButton;
            }
            set
            {
                showCancelButton = value;
                cancelButton.Visible = value;

                if (showCancelButton)
                {
                    // 78 is 50 plus 28 pixels for the cancel button. The button is anchored to the
                    // bottom, so it moves from y=22 to y=50.
                    panelControl.Height = 78;
                }
                else
                {
                    panelControl.Height = 50;
                }
            }
        }

        /// <summary>
        /// Возвращает или задает минимальное значение индикатора проведения операции
        /// </summary>
        public int ProgressBarMinimum
        {
            set { progressBar.Minimum = value; }
            get { return progressBar.Minimum; }
        }

        /// <summary>
        /// Возвращает или задает максимальное значение индикатора проведения операции
        /// </summary>
        public int ProgressBarMaximum
        {
            set { progressBar.Maximum = value; }
            get { return progressBar.Maximum; }
        }

        /// <summary>
        /// Возвращает или задает текущее значение индикатора проведения операции
        /// </summary>
        public int ProgressBarValue
        {
            // ProgressBar rejects values outside Minimum..Maximum with
            // ArgumentOutOfRangeException.
            set { progressBar.Value = value; }
            get { return progressBar.Value; }
        }

        /// <summary>
        /// Возникает после нажатия пользователем кнопки отмены операции
        /// </summary>
        public event EventHandler CancelClick;


        TransparentPanel transparentPanel = new TransparentPanel();
        Panel panelControl = new Panel();
        Label label = new Label();
        ProgressBar progressBar = new ProgressBar();
        Button cancelButton = new Button();


        /// <summary>
        /// Создает элемент управления индикатором проведения операции и связывает его с родительским элементом
        /// </summary>
        /// <param name="parent">
        /// Родительский элемент управления, для которого создается индикатор проведения операции
        /// </param>
        /// <exception cref="ArgumentNullException">Аргумент <see cref="parent"/> <see langword="null"/></exception>
        public BusyIndicatorControl(Control parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            // Полупрозрачная панель
            transparentPanel.Parent = parent;
            // Sized to the parent and anchored on all sides, so it keeps covering the parent as it
            // resizes.
            transparentPanel.Location = new Point(0, 0);
            transparentPanel.Size = parent.Size;
            transparentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            transparentPanel.Visible = false;

            // Панель
            panelControl.Visible = false;
            panelControl.Parent = parent;
            // The panel size must be set before the label and the cancel button, whose sizes and
            // positions are computed from it.
            panelControl.Size = new Size(400, 50);
            panelControl.BorderStyle = BorderStyle.FixedSingle;
            // Alpha 100 of 255 over the panel's default back color.
            panelControl.BackColor = Color.FromArgb(100, panelControl.BackColor);

            // Добавляем в коллекцию
            panelControl.Controls.Add(label);
            panelControl.Controls.Add(progressBar);
            panelControl.Controls.Add(cancelButton);

            // Текст
            label.Location = new Point(5, 5);
            label.Size = new Size(panelControl.Width - 30, panelControl.Height - 10);
            label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label.Text = string.Empty;
            label.Font = new System.Drawing.Font(label.Font.FontFamily, 10);
            label.AutoSize = false;
            label.BorderStyle = BorderStyle.None;
            label.TextAlign = ContentAlignment.MiddleCenter;

            // Индикатор прогресса
            progressBar.Visible = false;
            progressBar.Location = new Point(5, 25);
            progressBar.Size = new Size(390, 20);
            progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // Кнопка отмены
            cancelButton.Visible = false;
            cancelButton.Size = new Size(75, 23);
            // With the initial 400x50 panel this gives (320, 22): a 5-pixel margin on the right
            // and bottom.
            cancelButton.Location = new Point(panelControl.Width - cancelButton.Width - 5, panelControl.Height - 28);
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.Text = "Отмена";
            cancelButton.ImageAlign = ContentAlignment.MiddleCenter;
            cancelButton.Click += new EventHandler(cancelButton_Click);

            // Позиционируем на родителе
            Layout();

            // Подключаемся к событию родителя
            Parent.Resize += new EventHandler(Parent_Resize);
        }

        /// <summary>
        /// Отображает элемент управления индикатором проведения операции
        /// </summary>
        /// <param name="message">
        /// Сообщение для вывода
        /// </param>
        /// <exception cref="ObjectDisposedException">Объект уже уничтожен</exception>
        public void Show(string message)
        {
            CheckDisposed();

            label.Text = message;
            Show();
        }

        /// <summary>
        /// Отображает элемент управления индикатором проведения операции
        /// </summary>
        /// <exception cref="ObjectDisposedException">Объект уже уничтожен</exception>
        public void Show()
        {
            CheckDisposed();

            // The overlay is brought to front first and the message panel after it, so the message
            // panel stays on top.
            transparentPanel.Visible = true;
            transparentPanel.BringToFront();
            transparentPanel.Cursor = Cursors.WaitCursor;

            Layout();

            panelControl.Visible = true;
            panelControl.BringToFront();
            panelControl.Cursor = Cursors.AppStarting;
        }

        /// <summary>
        /// Скрывает элемент управления индикатором проведения операции
        /// </summary>
        /// <exception cref="ObjectDisposedException">Объект уже уничтожен</exception>
        public void Hide()
        {
            CheckDisposed();

            panelControl.Cursor = Cursors.Default;
            panelControl.SendToBack();
            panelControl.Visible = false;

            transparentPanel.Cursor = Cursors.Default;
            transparentPanel.SendToBack();
            transparentPanel.Visible = false;
        }

        public void Refresh()
        {
            panelControl.Refresh();
        }

        void Layout()
        {
            // The panel is at most 400 pixels wide, with 50 pixels of margin per side. For a
            // client width of 300 it is 200 wide at Left 50. The height is not changed.
            panelControl.Width = Math.Min(Parent.ClientSize.Width - 100, 400);
            panelControl.Left = Parent.ClientSize.Width / 2 - panelControl.Width / 2;
            panelControl.Top = Parent.ClientSize.Height / 2 - panelControl.Height / 2;
        }

        void Parent_Resize(object sender, EventArgs e)
        {
            // Resize can still arrive after disposal, and the child controls are gone by then.
            if (isDisposed)
            {
                return;
            }

            Layout();
        }

        /// <summary>
        /// Вызывает событие <see cref="CancelClick"/>
        /// </summary>
        protected virtual void OnCancelClick()
        {
            if (CancelClick != null)
            {
                CancelClick(this, EventArgs.Empty);
            }
        }

        void cancelButton_Click(object sender, EventArgs e)
        {
            OnCancelClick();
        }

        #region IDisposable Members

        private bool isDisposed = false;

        void CheckDisposed()
        {
            if (isDisposed)
            {
                throw new ObjectDisposedException("WaitLabelControl");
            }
        }

        /// <summary>
        /// Уничтожает контрол и освобождает ресурсы.
        /// </summary>
        public void Dispose()
        {
            if (!isDisposed)
            {
                Parent.Resize -= Parent_Resize;
                cancelButton.Click -= cancelButton_Click;

                label.Dispose();
                progressBar.Dispose();
                panelControl.Dispose();
                cancelButton.Dispose();
                CancelClick = null;

                GC.SuppressFinalize(this);

                isDisposed = true;
            }
        }

        #endregion IDisposable Members

        /// <summary>
        /// Overlay that keeps the controls beneath it visible. WS_EX_TRANSPARENT makes Windows
        /// paint it after its siblings, and the empty OnPaintBackground keeps it from erasing them.
        /// </summary>
        class TransparentPanel : UserControl
        {
            const int WS_EX_TRANSPARENT = 32;
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams rtn = base.CreateParams;
                    rtn.ExStyle |= WS_EX_TRANSPARENT;
                    return rtn;
                }
            }

            protected override void OnPaintBackground(PaintEventArgs e) { }
        }
    }
}
