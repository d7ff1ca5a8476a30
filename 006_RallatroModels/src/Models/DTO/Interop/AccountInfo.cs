namespace Rallatro.Interop
{
    /// <summary>
    /// Минимальный объект учетной записи для передачи при экспорте/импорте.
    /// </summary>
    public class AccountInfo
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }

        public string Comment { get; set; }

        public int[] AccountGroups { get; set; }

        public override string ToString()
        {
            // Returns DisplayName as is, so ToString can return null.
            return DisplayName;
        }
    }
}
