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
    internal class ServerConnectionErrors {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ServerConnectionErrors() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Rallatro.Properties.ServerConnectionErrors", typeof(ServerConnectionErrors).Assembly);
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
        ///   Ищет локализованную строку, похожую на Соединение было разорвано, для {0} до истечения времени ожидания ответа..
        /// </summary>
        internal static string Detail_Connection_aborted {
            get {
                return ResourceManager.GetString("Detail_Connection_aborted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка http при попытке подключения.
        /// </summary>
        internal static string Detail_http_error {
            get {
                return ResourceManager.GetString("Detail_http_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер запросил проверку подлинности прокси-сервера.  Проверка подлинности с прокси-сервером не поддерживается..
        /// </summary>
        internal static string Detail_proxy_authentication_required {
            get {
                return ResourceManager.GetString("Detail_proxy_authentication_required", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось подключиться к прокси-серверу {0} из-за некорректных аргументов: {1}.
        /// </summary>
        internal static string Detail_Proxy_connection_argument_error {
            get {
                return ResourceManager.GetString("Detail_Proxy_connection_argument_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прокси-сервер {0} явно отверг запрос на подключение. Возможно удаленный компьютер не принимает соединения или неправильно задан порт удаленного хоста.
        /// </summary>
        internal static string Detail_Proxy_connection_refused {
            get {
                return ResourceManager.GetString("Detail_Proxy_connection_refused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось установить соединение с прокси-сервером {0} за определенный период {1}..
        /// </summary>
        internal static string Detail_Proxy_connection_timed_out {
            get {
                return ResourceManager.GetString("Detail_Proxy_connection_timed_out", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прокси-сервер {0} не смог выполнить запроса.
        /// </summary>
        internal static string Detail_proxy_could_not_process_request {
            get {
                return ResourceManager.GetString("Detail_proxy_could_not_process_request", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер вернул сообщение Доступ запрещен (403).
        /// </summary>
        internal static string Detail_proxy_forbidden {
            get {
                return ResourceManager.GetString("Detail_proxy_forbidden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прокси-сервер {0} отклонил запрос на подключение в результате ошибочности заданных данных. Возможно удаленный компьютер не принимает соединения или неправильно задан порт удаленного хоста.
        /// </summary>
        internal static string Detail_Proxy_host_not_found {
            get {
                return ResourceManager.GetString("Detail_Proxy_host_not_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось подключиться к серверу {0} из-за некорректных аргументов: {1}.
        /// </summary>
        internal static string Detail_Server_connection_argument_error {
            get {
                return ResourceManager.GetString("Detail_Server_connection_argument_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер {0} явно отверг запрос на подключение. Возможно удаленный компьютер не принимает соединения или неправильно задан порт удаленного хоста.
        /// </summary>
        internal static string Detail_Server_connection_refused {
            get {
                return ResourceManager.GetString("Detail_Server_connection_refused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер {0} отклонил запрос на подключение в результате ошибочности заданных данных. Возможно удаленный компьютер не принимает соединения или неправильно задан порт удаленного хоста.
        /// </summary>
        internal static string Detail_Server_host_not_found {
            get {
                return ResourceManager.GetString("Detail_Server_host_not_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка подключения для {0}.&lt;br/&gt;Error code: {1}&lt;br/&gt;Native error code: {2}&lt;br/&gt;Source: {3}&lt;br/&gt;Stack trace: {4}&lt;br/&gt;Target site: {5}.
        /// </summary>
        internal static string Detail_Unkown_connection_error {
            get {
                return ResourceManager.GetString("Detail_Unkown_connection_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соединение с сервером OBTEMEX Учет уже установлено на текущей сессии..
        /// </summary>
        internal static string Error_already_connected {
            get {
                return ResourceManager.GetString("Error_already_connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось установить подключение к серверу OBTEMEX Учет..
        /// </summary>
        internal static string Error_connecting_to_server {
            get {
                return ResourceManager.GetString("Error_connecting_to_server", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось установить подключение к серверу OBTEMEX Учет, работаю через прокси-сервер {0}..
        /// </summary>
        internal static string Error_connecting_to_server_through_proxy {
            get {
                return ResourceManager.GetString("Error_connecting_to_server_through_proxy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подключение отсутствует или сервер {0} недоступен..
        /// </summary>
        internal static string Error_not_connected_or_connection_break {
            get {
                return ResourceManager.GetString("Error_not_connected_or_connection_break", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка обработки данных ответа от прокси-сервера.
        /// </summary>
        internal static string Error_processing_proxy_response {
            get {
                return ResourceManager.GetString("Error_processing_proxy_response", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка чтения данных из потока..
        /// </summary>
        internal static string Error_reading_data {
            get {
                return ResourceManager.GetString("Error_reading_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соединение с серверов было разорвано прокси-сервером..
        /// </summary>
        internal static string Proxy_connection_lost {
            get {
                return ResourceManager.GetString("Proxy_connection_lost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удается установить подключение к серверу OBTEMEX Учет (истекло время ожидания)..
        /// </summary>
        internal static string Server_connection_timed_out {
            get {
                return ResourceManager.GetString("Server_connection_timed_out", resourceCulture);
            }
        }
    }
}
