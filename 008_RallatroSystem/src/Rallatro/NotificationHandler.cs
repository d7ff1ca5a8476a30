namespace Rallatro
{
    /// <summary>
    /// Представляет метод, обрабатывающий рассылку сервера.
    /// </summary>
    /// <param name="jsonData">JSON-строка с данными рассылки.</param>
    public delegate void NotificationHandler(string jsonData);
}
