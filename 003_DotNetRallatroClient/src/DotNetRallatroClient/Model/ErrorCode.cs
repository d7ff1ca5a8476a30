/*
 * Enumerates operation result codes, each with a Russian or English display description. Login and
 * session failures occupy 1 to 11, and general failures sit at 100 to 102. Later blocks start at
 * explicit round values (200, 1000, 2000, up to 11000), and the members after each start are
 * numbered implicitly as the previous value plus one. Inserting a member inside a block therefore
 * renumbers the rest of that block.
 */
using System.ComponentModel;


namespace Rallatro
{
    public enum ErrorCode
    {
        /// <summary>
        /// Zero means success, and it is also the value an unassigned ErrorCode field holds in C#.
        /// </summary>
        [Description("Операция выполнена успешно")]
        None,

        [Description("Подключение с данного IP-адреса запрещено")]
        DeniedIP,

        [Description("Учетная запись не существует")]
        InvalidLogin,

        [Description("Имя входа или пароль указаны неверно")]
        InvalidPassword,

        [Description("Учетная запись заблокирована")]
        AccountLocked,

        [Description("Срок действия учетной записи истек")]
        AccountExpired,

        [Description("Не удалось восстановить сеанс. Войдите в систему заново")]
        InvalidToken,

        [Description("Срок действия вашего сеанса истек. Войдите в систему заново")]
        TokenExpired,

        [Description("Данной учётной записи запрещён вход на сервер")]
        LoginNotAllowed,

        [Description("Срок действия пароля истёк. Задайте новый.")]
        PasswordExpired,

        [Description("Учётная запись заблокирована из-за превышения числа неудачных попыток входа.")]
        UnsuccessfulLoginAttemptsExceeded,

        /// <summary>
        /// Implicitly 11, the last of the login and session codes.
        /// </summary>
        [Description("Неверный код подтверждения")]
        InvalidOtp,

        [Description("Неизвестная ошибка при обработке запроса")]
        Unspecified =  100,

        [Description("Server is not started. Please check detailed description.")]
        ServerStartError = 101,

        [Description("Операция отменена пользователем.")]
        OperationCanceled = 102,

        [Description("Для выполнения операции нужно принудительное выполнение.")]
        ForceRequired = 200,

        /// <summary>
        /// Implicitly 201, one past ForceRequired.
        /// </summary>
        [Description("Для удаления нужно принудительное выполнение.")]
        ForceDeleteRequired,

        [Description("Запрошенный объект не найден. Возможно он был удалён")]
        ItemNotFound =         1000,

        [Description("Запрошенный объект недоступен для вашей учётной записи")]
        ItemAccessDenied =     2000,

        [Description("Запрошенный объект относится к другому подразделению")]
        ItemInaccessibleDivision =     3000,
        /// <summary>
        /// Implicitly 3001, one past ItemInaccessibleDivision.
        /// </summary>
        [Description("Only global division members can change item's division")]
        ItemDivisionChangeNotAllowed,

        [Description("Access denied")]
        AccessDenied =         4000,

        /// <summary>
        /// MustBeAdmin is 4001 and ElevationRequired is 4002, following AccessDenied.
        /// </summary>
        [Description("Operation is only allowed for administrators.")]
        MustBeAdmin,

        [Description("Operation is available only in elevated mode.")]
        ElevationRequired,

        [Description("Operation can not be performed because request parameters are invalid")]
        InvalidRequestParameters = 5000,

        [Description("Performing the operation caused constraint violation.")]
        ConstraintViolation = 6000,

        /// <summary>
        /// NameAlreadyExists, SystemItemChangeNotAllowed and DuplicateParameters take 6001 to 6003
        /// implicitly.
        /// </summary>
        [Description("Item with the same title already exists.")]
        NameAlreadyExists,

        [Description("Changing system item is not allowed")]
        SystemItemChangeNotAllowed,

        [Description("Duplicated parameters found")]
        DuplicateParameters,

        [Description("License violation")]
        LicenseViolation = 7000,

        [Description("Error in user script or expression")]
        ExpressionError = 8000,

        [Description("Item state is invalid to perform this operation.")]
        InvalidItemState = 9000,

        /// <summary>
        /// Implicitly 9001, one past InvalidItemState.
        /// </summary>
        [Description("Operation is in progress.")]
        OperationInProgress,

        [Description("User level error.")]
        UserError = 10000,

        /// <summary>
        /// These are numbered explicitly, so they keep 10001 and 10002 even if members are inserted
        /// above them.
        /// </summary>
        [Description("User level database error.")]
        UserDatabaseError = 10001,

        [Description("Database backup verification failed.")]
        DatabaseBackupVerificationFailed = 10002,

        [Description("Item does not support this kind of operation.")]
        ItemOperationNotSupported = 11000
    }
}
