/*
 * Describes one modem command: its type, text, termination, delay, timeout, bad and good answer
 * lists and a comment. Each property has a private setter that the full constructor assigns.
 */
using System;
using Rallatro.Serialization;
using Rallatro.Poll;
using System.Data;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	public class ModemCommandType
	{
		/// <summary>
		/// The parameterless constructor leaves every property at its default value, which is null
		/// for the strings and arrays.
		/// </summary>
		public ModemCommandType(){}

		public ModemCommandType(ModemCommand commandType, String text,
			CommandTerminationType terminationType,	Int32 delayBefore,
			Int32 timeout, String[] badAnswers,	String[] goodAnswers, String comment)
		{
			CommandType = commandType;
			Text = text;
			TerminationType = terminationType;
			DelayBefore = delayBefore;
			Timeout = timeout;
			// The answer arrays are stored by reference, so later changes to the arrays the caller
			// passed in show through here.
			BadAnswerList = badAnswers;
			GoodAnswerList = goodAnswers;
			Comment = comment;
		}

		public ModemCommand CommandType { get; private set; }

		public String Text { get; private set; }

		public CommandTerminationType TerminationType { get; private set; }

		public Int32 DelayBefore { get; private set; }

		public Int32 Timeout { get; private set; }

		public String[] BadAnswerList { get; private set; }

		public String[] GoodAnswerList { get; private set; }

		public String Comment { get; private set; }

		/// <summary>
		/// Returns only the name of the command type, not the command text.
		/// </summary>
		public override string ToString()
		{
			return CommandType.ToString();
		}
	}
}
