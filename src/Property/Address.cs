/*
 * An address with street, city and postal code; each property carries a Column name, and the class
 * a Table name and key column.
 */
using System;
using Welririx.Core.Business;

namespace Welririx.Property
{
	[Table("address", "address_key")]
	public class Address : Component
	{
		[Column("address_key")] public int AddressKey { get; set; } = 1;
		[Column("street")] public string Street { get; set; } = "";
		[Column("city")] public string City { get; set; } = "";
		[Column("postal_code")] public string PostalCode { get; set; } = "";
	}
}
