namespace QW_API
{
	/// <summary>
	/// The class used to create a true and false Question.
	/// </summary>
	public class Question_TrueFalse : QuestionBase
	{
		private bool _bCorrectValue = true;
		private AnswerFeedbacks _afAnsFeedbacks = new AnswerFeedbacks();
        /// <summary>
        /// The default constructor for the class. It sets the type and typestring to
        /// match the TrueFalse type.
        /// </summary>
		public Question_TrueFalse()
		{
			_Type = QuestionType.TrueFalse;
			// The true/false type writes an empty type string, while short answer uses "s".
			_TypeString = Question.OTHER_TYPE_STRING;
		}
        /// <summary>
        /// Sets the value to the one passed in.
        /// </summary>
        /// <param name="CorrectValue">Bool Correct value for the answer</param>
        public void SetCorrectValue(bool CorrectValue)
        {
            _bCorrectValue = CorrectValue;
        }
        /// <summary>
        /// Sets the feedback strings for this answers. Just one for each option.
        /// </summary>
        /// <param name="sTrueFeedback">Feedback string</param>
        /// <param name="sFalseFeedback">Feedback string</param>
        public void SetAnswerFeedbacks(string sTrueFeedback, string sFalseFeedback)
        {
            // True is always the first letter and False the second; these keys must match the
            // choices added in BuildQuestion. Calling this twice adds a second pair under the same
            // keys.
            _afAnsFeedbacks.vAddFeedback(Utilities.Alphabet[0].ToString(), sTrueFeedback);
            _afAnsFeedbacks.vAddFeedback(Utilities.Alphabet[1].ToString(), sFalseFeedback);
        }
        /// <summary>
        /// Compiles the question into a standard xml format for writing to
        /// the xml file. The BuildQuestion method from the base is first
        /// called to save the shared fields. The additional fields for a 
        /// TrueFalse question are then set.  The internal XmlElement
        /// is then built with all of the correct versions of the internal 
        /// structures. It is then ready to be written with the build xml method.
        /// </summary>
        internal override void BuildQuestion()
        {
            // FIll out base fields
            base.BuildQuestion();

            // Fill out based on self fields
            // correct Answers are set in bool, but not really stored
            
            _question.answerChoises.vAddAnswer(Utilities.Alphabet[0].ToString(), "True");
            // The choices are appended on every build, so this relies on base.BuildQuestion giving
            // a fresh answer list each time; otherwise a rebuild would add True and False again.
            _question.answerChoises.vAddAnswer(Utilities.Alphabet[1].ToString(), "False");

            _question.answerFeedbacks = _afAnsFeedbacks;

            // The correct answer is written as the choice text "True" or "False", not as its
            // letter key.
            if (_bCorrectValue)
                _question.correctAnswers.vAddCorrectAnswer("True");
            else _question.correctAnswers.vAddCorrectAnswer("False");
        }
	}
}
