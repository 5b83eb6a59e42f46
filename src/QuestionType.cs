namespace QW_API
{
	/// <summary>
	/// All of the different types of question types currently available.
	/// </summary>
	internal enum QuestionType
	{
		MultipleChoise,
		TrueFalse,
		Paragraph,
		ShortAnswer,
		Matching,
		MultipleResponse,
		Sections,
		Explanation,
		Sequencing,
		PartialCredit,
		/// <summary>
		/// Declaration order gives each member its integer value, so inserting new members changes
		/// the values of those after it.
		/// </summary>
		Unknown
	}
}
