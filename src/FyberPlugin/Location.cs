using System.Runtime.CompilerServices;

namespace FyberPlugin {
	/// <summary>
	/// Represents a device location.
	/// </summary>
	public class Location {
		/// <summary>
		/// Gets or sets the Longitude in degrees.
		/// </summary>
		public double Long { get; set; }

		/// <summary>
		/// Gets or sets the Latitude in degrees.
		/// </summary>
		public double Lat { get; set; }
	}
}
