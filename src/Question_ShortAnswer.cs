namespace QW_API
{
	/// <summary>
	/// The class that is used to create a short answer question.
	/// </summary>
	public class Question_ShortAnswer : QuestionBase
	{
		private AnswerFeedbacks _afAnsFeedbacks= new AnswerFeedbacks();
		private AnswerChoices _acAnsChoices = new AnswerChoices();

		/// <summary>
		/// Default constructor for the class. 
		/// </summary>
		public Question_ShortAnswer()
		{
			_Type = QuestionType.ShortAnswer;
			_TypeString = Question.SHORT_ANSWER_QUESTION_TYPE_STRING;
		}
        /// <summary>
        /// Adds a correct answer and specific feedback for that ansewer to the 
        /// internal list of correct answer.
        /// </summary>
        /// <param name="sCorrectAnswer">The answer of the question.</param>
        /// <param name="sFeedback">Specific feedback for an answer.</param>
        public void AddCorrectAnswer(string sCorrectAnswer, string sFeedback)
        {
            // Each answer is keyed by the letter at the current count, so the first answer gets
            // the first letter, the second the next, and so on; adding more answers than
            // Utilities.Alphabet has letters would index past its end.
            _acAnsChoices.vAddAnswer(Utilities.Alphabet[_acAnsChoices.Count].ToString(), sCorrectAnswer);
            // Feedbacks are keyed separately by their own count, so the answer and feedback keys
            // only stay paired because both lists grow together here.
            _afAnsFeedbacks.vAddFeedback(Utilities.Alphabet[_afAnsFeedbacks.Count].ToString(), sFeedback);
        }
        /// <summary>
        /// Compiles the question into a standard xml format for writing to
        /// the xml file. The BuildQuestion method from the base is first
        /// called to save the shared fields. The additional fields for a 
        /// short answer question is then set.  The internal XmlElement
        /// is then built with all of the correct versions of the internal 
        /// structures. It is then ready to be written with the build xml method.
        /// </summary>
        internal override void BuildQuestion()
        {
            // FIll out base fields
            base.BuildQuestion();

            // This replaces whatever answer choices the base build put on the record with the list
            // built up by AddCorrectAnswer.
            _question.answerChoises = _acAnsChoices;
            _question.answerFeedbacks = _afAnsFeedbacks;
        }
	}
}
