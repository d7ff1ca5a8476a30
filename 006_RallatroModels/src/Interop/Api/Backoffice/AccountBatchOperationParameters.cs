using Rallatro.Diag;
using Rallatro.Models;
using Rallatro.Models.Annotations;
using Rallatro.Poll;
using Rallatro.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// BatchOperation параметры для учетной записи.
    /// </summary>
    public class AccountBatchOperationParameters
    {
        /// <summary>
        /// Список учетных записей для групповой операции.
        /// </summary>
        [Required]
        [MinLength(1)]
        public int[] Accounts { get; set; } = Array.Empty<int>();

        /// <summary>
        /// Основные данные учетной записи.
        /// </summary>
        public EditAccountParametersBatchOperaion CommonParameters { get; set; }

        /// <summary>
        /// Параметры рассылки уведомлений.
        /// </summary>
        public IEnumerable<AccountNotificationTypeBatchOperation> NotificationParameters { get; set; }

        /// <summary>
        /// Параметры доступа к узлам.
        /// </summary>
        public AccountNodesBatchOperation NodesParameters { get; set; }

        /// <summary>
        /// Id соединения с SignalR клиентом, который получает информацию о состоянии групповой операции
        /// </summary>
        public string ProgressConnectionId { get; set; } = string.Empty;
    }

    /// <summary>
    /// Параметры доступа к объектам для учетной записи.
    /// </summary>
    public class AccountNodesBatchOperation
    {
        /// <summary>
        /// Список узлов, к которым будет предоставлен доступ.
        /// </summary>
        public AccountNode[] NodeList { get; set; }

        /// <summary>
        /// Список точек учета, к которым будет предоставлен доступ.
        /// </summary>
        public int[] AllowedMeasurePoints { get; set; }


        /// <summary>
        /// Список помещений, к которым будет предоставлен доступ.
        /// </summary>
        public int[] RoomList { get; set; }
    }

    /// <summary>
    /// Параметры рассылки уведомлений о свершившихся событиях.
    /// </summary>
    public class AccountNotificationTypeBatchOperation
    {
        /// <summary>
        /// Тип уведомления.
        /// </summary>
        public NotificationType Type { get; set; }
        /// <summary>
        /// Метод рассылки сообщения.
        /// </summary>
        public NotificationMethod Method { get; set; }

        /// <summary>
        /// Список типов ИС для рассылки
        /// </summary>
        public IncidentType[] IncidentTypes { get; set; }

        /// <summary>
        /// Список типов заданий для рассылки
        /// </summary>
        public int[] JobTypes { get; set; }

        /// <summary>
        /// Список узлов, по которым будут отсылаться уведомления.
        /// </summary>
        public int[] NodeIds { get; set; }
    }

    /// <summary>
    /// Параметры основных данных учетной записи.
    /// </summary>
    public class EditAccountParametersBatchOperaion
    {
        /// <summary>
        /// Признак того, что отключен доступ к учетной записи.
        /// </summary>
        public bool? LoginNotAllowed { get; set; }
        /// <summary>
        /// Признак того, что срок действия пароля не ограничен.
        /// </summary>
        public bool? PasswordNotExpired { get; set; }
        /// <summary>
        /// Описание (комментарий) учетной записи.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Группы учетной записи.
        /// </summary>
        public IEnumerable<int> Groups { get; set; }
    }
}
