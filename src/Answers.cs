using System.Collections;

namespace QW_API
{
	#region Answer choices

	/// <summary>
	/// Answer choices keyed by their ordering letter
	/// </summary>
	internal class AnswerChoices
	{
		/// <summary>
		/// Keys are ordering letters. Hashtable.Add throws ArgumentException on a repeated letter.
		/// </summary>
		private Hashtable _answerChoices = new Hashtable();

		/// <summary>
		/// A sorted copy of the table, so choices are read in ordering-letter order, which is the
		/// order they were added.
		/// </summary>
		internal SortedList slAnswerChoices
		{
			get{return new SortedList(_answerChoices);}
		}

		public int Count
		{
			get{return _answerChoices.Count;}
		}

		public AnswerChoices()
		{
		}

		public void vAddAnswer(string AnswerOrderingLetter, string Answer)
		{
			_answerChoices.Add(AnswerOrderingLetter, Answer);
		}

		public void Clear()
		{
			_answerChoices.Clear();
		}

		/// <summary>
		/// ContainsValue scans every entry.
		/// </summary>
		public bool bContainsValue(string Answer)
		{
			if(_answerChoices.ContainsValue(Answer))
				return true;
			else
				return false;
		}

		/// <summary>
		/// This replaces the table reference rather than copying it. The formatter uses it to swap
		/// in encoded values.
		/// </summary>
		internal void vAddAllAnswers(Hashtable htAnswers)
		{
			_answerChoices=htAnswers;
		}
	}

	#endregion

	#region Answer feedbacks

	/// <summary>
	/// Answer feedbacks keyed by their ordering letter
	/// </summary>
	internal class AnswerFeedbacks
	{
		private Hashtable _answerFeedbacks = new Hashtable();

		internal Hashtable htAnswerFeedbacks
		{
			get{return _answerFeedbacks;}
		}

		public int Count
		{
			get{return _answerFeedbacks.Count;}
		}

		public AnswerFeedbacks()
		{
		}

		public void vAddFeedback(string FeedbackOrderingLetter, string Feedback)
		{
			_answerFeedbacks.Add(FeedbackOrderingLetter, Feedback);
		}

		public void Clear()
		{
			_answerFeedbacks.Clear();
		}

		public bool bContainsValue(string Feedback)
		{
			if(_answerFeedbacks.ContainsValue(Feedback))
				return true;
			else
				return false;
		}

		/// <summary>
		/// This replaces the table reference, the same way vAddAllAnswers does.
		/// </summary>
		internal void vAddAllFeedbacks(Hashtable htFeedbacks)
		{
			_answerFeedbacks=htFeedbacks;
		}
	}

	#endregion

	#region Correct answers

	/// <summary>
	/// List of the ordering letters of the correct answers
	/// </summary>
	internal class CorrectAnswers
	{
		/// <summary>
		/// Choice questions store ordering letters here. Partial credit stores its maximum-choices
		/// count here instead.
		/// </summary>
		private ArrayList _alCorrectAnswers = new ArrayList();

		public CorrectAnswers()
		{
		}

		internal ArrayList alCorrectAnswers
		{
			get{return _alCorrectAnswers;}
		}

		public int Count
		{
			get{return _alCorrectAnswers.Count;}
		}

		public void vAddCorrectAnswer(string OrderingLetter)
		{
			_alCorrectAnswers.Add(OrderingLetter);
		}
	}

	#endregion
}
