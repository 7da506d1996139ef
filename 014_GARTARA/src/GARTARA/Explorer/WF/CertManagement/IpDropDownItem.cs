/*
 * Describes one network interface entry for a drop-down, with an optional address; an empty
 * address means every interface.
 */
using System;
using System.Net;
using GARTARA.Explorer.WF.Properties;

namespace GARTARA.Explorer.WF.CertManagement
{
    public class IpDropDownItem
	{
		public IpDropDownItem(string nic, string address = null)
		{
			if (string.IsNullOrEmpty(nic)) throw new ArgumentNullException("nic");

			NIC = nic;
			Address = address;
		}

		public string NIC { get; set; }

		public string Address { get; set; }

		public IPAddress IpAddress
		{
			// Empty Address maps to IPAddress.Any; other text goes through IPAddress.Parse, which
			// throws on malformed input.
			get { return IsAny ? IPAddress.Any : IPAddress.Parse(Address); }
		}

		public bool IsLoopback
		{
			get
			{
				return NIC == Resources.Loopback || Address == "127.0.0.1" || Address == "[::1]" ||
					   Address == IPAddress.Parse("[::1]").ToString();
			}
		}

		public bool IsAny
		{
			get { return string.IsNullOrEmpty(Address); }
		}

		public override string ToString()
		{
			if (string.IsNullOrEmpty(Address))
				return NIC;
			return string.Format("{0}: {1}", NIC, Address);
		}

		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is IpDropDownItem)) return false;
			IpDropDownItem item = (IpDropDownItem)obj;
			// Compares only Address, so entries sharing an address, or both lacking one, are equal
			// whatever their NIC.
			return item.Address == Address;
		}
	}
}
