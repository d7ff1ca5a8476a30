namespace Rallatro.Properties {
    /// <summary>
    ///   Строковые ресурсы со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически с помощью StronglyTypedResourceBuilder
    // класса с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Rallatro.Properties.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Длина значения свойства Login не может превышать {0} символов..
        /// </summary>
        internal static string Error_LoginLengthExceeded {
            get {
                return ResourceManager.GetString("Error_LoginLengthExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер уже подключен..
        /// </summary>
        internal static string RallatroServer_Error_AlreadyConnected {
            get {
                return ResourceManager.GetString("RallatroServer_Error_AlreadyConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка получения дополнительной информации для входа в систему..
        /// </summary>
        internal static string RallatroServer_Error_getting_additional_login_info {
            get {
                return ResourceManager.GetString("RallatroServer_Error_getting_additional_login_info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сеанс работы с сервером {0} успешно завершен..
        /// </summary>
        internal static string RallatroServer_SuccessulConnectionBreak {
            get {
                return ResourceManager.GetString("RallatroServer_SuccessulConnectionBreak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестная схема подключения..
        /// </summary>
        internal static string RallatroServer_Unkown_connection_scheme {
            get {
                return ResourceManager.GetString("RallatroServer_Unkown_connection_scheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версии ПО {0} и OBTEMEX Учет серверной части {1} не совпадают..
        /// </summary>
        internal static string RallatroServer_VersionMismatch {
            get {
                return ResourceManager.GetString("RallatroServer_VersionMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на По меньшей мере один экземпляр класса UserSession уже был создан..
        /// </summary>
        internal static string UserSession_AlreadyCreated {
            get {
                return ResourceManager.GetString("UserSession_AlreadyCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка аутентификации.
        /// </summary>
        internal static string UserSession_Authentication_error {
            get {
                return ResourceManager.GetString("UserSession_Authentication_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер ответил ошибкой..
        /// </summary>
        internal static string UserSession_Error_in_server_response {
            get {
                return ResourceManager.GetString("UserSession_Error_in_server_response", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Истекло время ожидания ответа от сервера..
        /// </summary>
        internal static string UserSession_RequestTimeout {
            get {
                return ResourceManager.GetString("UserSession_RequestTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ответ сервера не содержит информации об аутентификации..
        /// </summary>
        internal static string UserSession_Server_response_does_not_contain_auth_info {
            get {
                return ResourceManager.GetString("UserSession_Server_response_does_not_contain_auth_info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер не отвечает на запрос обновления состояния сессии на этапе подключения..
        /// </summary>
        internal static string UserSession_ServerConnectionLost {
            get {
                return ResourceManager.GetString("UserSession_ServerConnectionLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный тип процесса аутентификации. Возможно, тип указывает на пустую строку..
        /// </summary>
        internal static string UserSession_Unknown_authentication_type {
            get {
                return ResourceManager.GetString("UserSession_Unknown_authentication_type", resourceCulture);
            }
        }
    }
}
