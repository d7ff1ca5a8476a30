/*
 * Holds a latitude and longitude pair and gives it value equality. Equals, == and != all go
 * through IsEqual, which compares both coordinates exactly. GetHashCode combines the same two
 * fields, so locations that compare equal also hash alike. ToString prints the pair as "latitude;
 * longitude".
 */
namespace Rallatro.Models
{
    /// <summary>
    /// Географические координаты
    /// </summary>
    public class GeoLocation
    {
        /// <summary>
        /// Создает объект
        /// </summary>
        public GeoLocation()
        {

        }

        /// <summary>
        /// Создает объект с заданными свойствами
        /// </summary>
        /// <param name="latitude">Широта</param>
        /// <param name="longitude">Долгота</param>
        public GeoLocation(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        /// <summary>
        /// Широта
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Долгота
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// XOR of the two coordinate hashes is symmetric, so (1, 2) and (2, 1) get the same hash
        /// code even though they are not equal.
        /// </summary>
        public override int GetHashCode()
        {
            return Latitude.GetHashCode() ^ Longitude.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as GeoLocation;
            // The overloaded != is used here, so a null obj or an object of another type gives
            // false before any coordinates are compared.
            return other != default(GeoLocation) && IsEqual(this, other);
        }

        public static bool operator ==(GeoLocation x, GeoLocation y)
        {
            return IsEqual(x, y);
        }

        public static bool operator !=(GeoLocation x, GeoLocation y)
        {
            return !(x == y);
        }

        static bool IsEqual(GeoLocation x, GeoLocation y)
        {
            // Checking references first makes null == null true and lets the same instance skip
            // the field comparison.
            if (ReferenceEquals(x, y))
                return true;

            if (x is null || y is null)
                return false;

            // Exact double comparison: 55.7 and 55.70000001 are different locations.
            return x.Latitude == y.Latitude && x.Longitude == y.Longitude;
        }

        public override string ToString()
        {
            // Interpolation formats the doubles with the current culture, so the decimal separator
            // can vary.
            return $"{Latitude}; {Longitude}";
        }
    }
}
