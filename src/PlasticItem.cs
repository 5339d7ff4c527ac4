/*
 * Plain data holder pairing an item name with a version string.
 */
using System;

namespace Codice.Client.Extension
{
	public class PlasticItem
	{
		public string Name;
		public string Version;
	}
}
