using EMailLibrary.PST.LTP.Structs;
using System;

namespace EMailLibrary.PST.Messaging
{
	/// <summary>
	/// Defines an attributte for Messaging classes to identify the
	/// PropertyID read from the PC structure (via HN).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	internal class PropertyIDAttribute : Attribute
	{
		/// <summary>
		/// Creates the attribute for a property ID and the location of the property.
		/// </summary>
		/// <param name="propertyID">The value of the property ID</param>
		public PropertyIDAttribute(PropertyID propertyID, PropertyLocation propertyLocation)
		{
			this.PropertyID = propertyID;
			this.PropertyLocation = propertyLocation;
		}

		/// <summary>
		/// PropertyIDEx values are cast straight to PropertyID, so both enums must share the same
		/// numeric IDs.
		/// </summary>
		public PropertyIDAttribute(PropertyIDEx propertyID, PropertyLocation propertyLocation)
			: this((PropertyID)propertyID, propertyLocation)
		{

		}

		/// <summary>
		/// Used when the location differs in OST 2013 files. With the other constructors,
		/// PropertyLocationOST2013 stays null.
		/// </summary>
		public PropertyIDAttribute(PropertyID propertyID, PropertyLocation propertyLocation, PropertyLocation propertyLocationOST2013)
			: this(propertyID, propertyLocation)
		{
			this.PropertyLocationOST2013 = propertyLocationOST2013;
		}

		/// <summary>The value of the property ID</summary>
		internal PropertyID PropertyID
		{
			get;
			private set;
		}

		internal PropertyLocation PropertyLocation
		{
			get;
			private set;
		}

		/// <summary>
		/// Null means no separate OST 2013 location was given.
		/// </summary>
		internal PropertyLocation? PropertyLocationOST2013
		{
			get;
			private set;
		}
	}
}
