/*
 * Plain data holder for a changeset and its items, with ids defaulting to -1 and the comment to
 * empty.
 */
using System;

namespace Codice.Client.Extension
{
	public class PlasticChangeset
	{
		public long     Id = -1;
		public string   Repository;
		public long     PrevCsetId = -1;
		public string   Comment = "" ;
		public string   Owner;
		public DateTime Date;
		public string   Branch;

		public PlasticItem[] Items;
	}
}
