using System.Windows.Forms;

namespace Rallatro.UpdateAgent
{
    /// <summary>
    /// Методы-расширения, упрощающие работу с Windows Forms.
    /// </summary>
    static class FormExtensions
    {
        /// <summary>
        /// Отображает окно с текстом ошибки.
        /// </summary>
        /// <param name="form">Форму, от имени которой отображается окно с текстом ошибки.</param>
        /// <param name="message">Сообщение об ошибке.</param>
        public static void ShowError(this Form form, string message)
        {
            // The form owns the message box and also supplies its caption, so every message shows
            // the form's title.
            MessageBox.Show(form, message, form.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Отображает информационное окно.
        /// </summary>
        /// <param name="form">Форму, от имени которой отображается информационное окно.</param>
        /// <param name="message">Информационное сообщение.</param>
        public static void ShowInfo(this Form form, string message)
        {
            // Asterisk shows the same icon as MessageBoxIcon.Information.
            MessageBox.Show(form, message, form.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Отображает окно с текстом предупреждения.
        /// </summary>
        /// <param name="form">Форму, от имени которой отображается окно с текстом предупреждения.</param>
        /// <param name="message">Текст предупреждения.</param>
        public static void ShowWarning(this Form form, string message)
        {
            MessageBox.Show(form, message, form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
