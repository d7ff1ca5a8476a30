using System;
using Rallatro.Interop;

namespace Rallatro.Networking
{
    /// <summary>
    /// Представляет метод, обрабатывающий рассылку, полученную от сервера.
    /// </summary>
    /// <param name="operation">Операция рассылки.</param>
    /// <param name="entityType">Тип сущности, к которой относится рассылка.</param>
    /// <param name="entityId">Идентификатор сущности.</param>
    /// <param name="jsonData">JSON-строка с данными рассылки.</param>
    public delegate void NotificationReceivedHandler(Operation operation, EntityType entityType, int entityId, string jsonData);

    /// <summary>
    /// Представляет метод, обрабатывающий разрыв соединения с сервером.
    /// </summary>
    /// <param name="exception">Исключение, вызвавшее разрыв, или null при штатном отключении.</param>
    public delegate void DisconnectedHandler(Exception exception);
}
