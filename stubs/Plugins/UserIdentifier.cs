// Stand-in for UserIdentifier (a native bridge that answers the device's MAC address): a
// replacement written for this project, not the vendor's code. It reads this machine's first
// non-loopback network interface that has a hardware address.
using System;
using System.Net.NetworkInformation;
using UnityEngine;

public static class UserIdentifier
{
	/// <summary>The address as colon-separated hex pairs (e.g. "02:42:AC:11:00:02"); "" when there is none.</summary>
	public static string GetMACAddress()
	{
		try
		{
			foreach (NetworkInterface network in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (network.NetworkInterfaceType == NetworkInterfaceType.Loopback)
				{
					continue;
				}
				byte[] bytes = network.GetPhysicalAddress().GetAddressBytes();
				if (bytes.Length == 0)
				{
					continue;
				}
				string[] pairs = new string[bytes.Length];
				for (int i = 0; i < bytes.Length; i++)
				{
					pairs[i] = bytes[i].ToString("X2");
				}
				return string.Join(":", pairs);
			}
		}
		catch (NetworkInformationException e)
		{
			Debug.LogWarning("UserIdentifier: cannot read the network interfaces: " + e.Message);
		}
		return "";
	}
}
