/*
 * Shapes for sending messages to accounts and reading recent ones. A request either gets the info
 * (recipients, groups, SMS limits and recent messages) or sets, meaning it carries
 * SendMessageParameters.
 */
using System;
using System.ComponentModel;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class AccountInfo
	{
		public int Id { get; set; }
		public string DisplayName { get; set; }
		public string Comment { get; set; }
		/// <summary>
		/// Holds group ids, matched to AccountGroupObject entries only by value.
		/// </summary>
		public int[] AccountGroups { get; set; }

		public override string ToString()
		{
			return DisplayName;
		}
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class SendMessageGetInfoResponseParameters
	{
		public AccountInfo[] AccountList;
		public AccountGroupObject[] AccountGroupList;
		/// <summary>
		/// Both SMS limits are bytes, so each ranges from 0 to 255.
		/// </summary>
		public byte MaxSmsLength;
		public byte MaxSmsCount;
		public MessageLogRecord[] LastMessages;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class SendMessageParameters
	{
		public int[] AccountIdList;
		public MessageType MessageType;
		public string Message;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class SendMessageRequestParameters
	{
		public enum ActionType
		{
			/// <summary>
			/// Get is the first member, so an unset Action means Get.
			/// </summary>
			Get,
			Set
		}

		public ActionType Action;
		/// <summary>
		/// Used with the Set action; nothing here requires it to be null for Get.
		/// </summary>
		public SendMessageParameters SendParams;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class MailListEntry
	{
		public int AccountId;
		public bool SMS;
		public bool Email;

		public MailListEntry()
		{
		}

		/// <summary>
		/// Pairs an account id with flags for its SMS and Email channels.
		/// </summary>
		public MailListEntry(int accountId, bool sms, bool email)
		{
			AccountId = accountId;
			SMS = sms;
			Email = email;
		}
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class MessageLogRecord
	{
		public DateTime Date { get; set; }
		public string RecipientName { get; set; }
		public string Message { get; set; }
	}
}
