/*
 * Task record from a tracker. Title, description, status and owner pass through StripHtmlTags on
 * assignment, which removes tags, decodes character references and turns null into an empty
 * string. Id and repository name are stored as given.
 */
using System;

using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Web;

namespace Codice.Client.Extension
{
	public class PlasticTask
	{
		/// <summary>
		/// Equality and the hash code are by Id alone.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is PlasticTask)
			{
				if (((PlasticTask)obj).Id.Equals(Id))
				{
					return true;
				}
			}

			return false;
		}

		public override int GetHashCode()
		{
			// Matches Equals, which compares Id only, so two tasks with the same id act as one key
			// in hash tables.
			return ( mId == null ) ? 0 : mId.GetHashCode ();
		}

		public string Id
		{
			get
			{
				return mId;
			}
			set
			{
				mId =  value;
			}
		}

		public string Title
		{
			get
			{
				return mTitle;
			}
			set
			{
				mTitle = StripHtmlTags(value);
			}
		}

		public string Description
		{
			get
			{
				return mDescription;
			}
			set
			{
				mDescription =  StripHtmlTags(value);
			}
		}

		public string Status
		{
			get
			{
				return mStatus;
			}
			set
			{
				mStatus =  StripHtmlTags(value);
			}
		}

        public virtual string Owner
        {
            get
            {
                return mOwner;
            }
            set
            {
                mOwner = StripHtmlTags(value);
            }
        }		

		public override string ToString()
		{
			return Id+" - "+Title;
		}

		public string RepName
		{
			get
			{
				return mRepName;
			}

			set
			{
				mRepName = value;
			}
		}

        string StripHtmlTags(string text)
        {
            if (text == null)
                return string.Empty;

            if (text == string.Empty)
                return string.Empty;

            // The non-greedy pattern removes each tag up to its first closing bracket, even across
            // newlines, so "<b>A &amp; B</b>" becomes "A & B".
            string newValue = System.Text.RegularExpressions.Regex.Replace(text, @"<(.|\n)*?>", string.Empty);
            return ExtensionServices.DecodeHTMLSpecialChars(newValue);
        }

		private string mId;
		private string mTitle;
		private string mDescription;
		private string mStatus;
		private string mOwner;
		private string mRepName;
	}    
}
