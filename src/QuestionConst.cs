/*
 * Holds the type strings that the question classes set and that the formatter compares, including
 * the partial-credit string "pc".
 */
namespace QW_API
{
	/// <summary>
	/// Question type strings
	/// </summary>
	internal class QuestionConst
	{
		public const string MATCHING_QUESTION_TYPE_STRING		= "mt";
		public const string SHORT_ANSWER_QUESTION_TYPE_STRING	= "s";
		public const string PARAGRAPH_QUESTION_TYPE_STRING		= "p";
		public const string PARTIAL_CREDIT_QUESTION_TYPE_STRING	= "pc";
		public const string OTHER_TYPE_STRING					= "";

		public QuestionConst()
		{
		}
	}
}
