using Rallatro.Administration;
using Rallatro.Interop;


namespace Rallatro.Communal {
    /// <summary>
    /// Предоставляет инструменты для работы с объектами личного кабинета.
    /// Для работы с методами данного класса текущий пользователь должен обладать правом доступа
    /// <see cref="Rallatro.Administration.AccessRight.TenantOffice"/>.
    /// </summary>
    public sealed class TenantOffice : ServerObject {
        
        /// <summary>
        /// Internal, so only library code creates this object, bound to a server.
        /// </summary>
        internal TenantOffice(RallatroServer server) : base(server) {
        }

        /// <summary>
        /// Возвращает массив объектов помещений для текущего пользователя.
        /// </summary>
        /// <returns>Массив объектов помещений.</returns>
        /// <exception cref="PermissionDeniedException">Текущий пользователь не обладает необходимым правом доступа.</exception>
        /// <exception cref="Rallatro.Networking.ConnectionException">Невозможно создать соединение с сервером.</exception>
        public Room[] GetRooms() {
            // The right is checked locally before anything is sent, so a user without it gets
            // PermissionDeniedException and no request is made.
            if (!this.Server.IsPermissionGranted(AccessRight.TenantOffice)) {
                throw new PermissionDeniedException("Личный кабинет жильца запрещен для текущего пользователя.");
            }

            // A blocking call. The request carries an empty property bag, so the server selects
            // rooms by the current user alone.
            Rallatro.Common.PropertyBag responseBag = Server.ExecuteRequest(
                (int)RallatroOperation.TenantOffice, new Rallatro.Common.PropertyBag());

            TenantOfficeGetResponseParameters response = 
                (TenantOfficeGetResponseParameters)Rallatro.Serialization.SerializationHelper.FromPropertyBag(responseBag);
            
            // Sized from the response. No rooms gives an empty array, not null.
            Room[] rooms = new Room[response.Rooms.Length];

            for (int i = 0; i < rooms.Length; ++i) {
                // Rooms keep the server's order, and each is converted through the room manager.
                rooms[i] = Server.Rooms.RoomObjectToRoom(response.Rooms[i]);
            }

            return rooms;
        }
    
    }
}
