namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Выбирает драйвер для архива по типу и модели прибора.
    /// </summary>
    internal static class DriverManager
    {
        /// <summary>
        /// Возвращает драйвер прибора, записавшего архив.
        /// </summary>
        internal static Driver GetDriverForArchive(RallatroServer server, Archive archive)
        {
            K20Archive k20 = archive as K20Archive;
            if (k20 == null || k20.Device != DeviceType.Karat)
                throw new UserException("Импорт архивов прибора " + archive.DeviceName + " не поддерживается.");

            if (archive.DeviceName.Contains("307"))
                return new Karat307Driver(server);

            return new KaratDriver(server);
        }
    }
}
