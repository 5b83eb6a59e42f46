/*
 * Builds one quiz with a question of each kind, including a section that holds its own true/false
 * question. It then sets the quiz title and saves the quiz to the path in the first argument. Each
 * question is filled through its own Add or Set calls before AddQuestion hands it to the quiz. The
 * quiz therefore receives the questions in the order written here. Exceptions recorded in
 * ExceptionLog are printed by the handler attached first, and the result of Save is printed last.
 */
using System;
using System.Collections;
using QW_API;

namespace QW_API.Example
{
	/// <summary>
	/// Builds a quiz with one question of each kind and saves it to the path given as the first
	/// argument.
	/// </summary>
	internal class Program
	{
		private static void Main(string[] args)
		{
			// Attached before any question is built, so an exception recorded during the save
			// below is printed when it is logged. Save itself only reports success or failure as a
			// bool.
			ExceptionLog.ExceptionAdded += delegate(Exception ex)
			{
				Console.WriteLine("Logged: " + ex.Message);
			};

			Quiz qzQuiz = new Quiz();

			Question_MultipleChoice qmcChoice = new Question_MultipleChoice();
			qmcChoice.AddQuestionText("Which is red?");
			qmcChoice.AddAnswerChoice("Red", "Yes", true);
			qmcChoice.AddAnswerChoice("Blue", "No", false);
			qzQuiz.AddQuestion(qmcChoice);

			Question_MultipleResponse qmrResponse = new Question_MultipleResponse();
			qmrResponse.AddQuestionText("Which are even?");
			qmrResponse.AddAnswerChoice("2", "Yes", true);
			qmrResponse.AddAnswerChoice("3", "No", false);
			qzQuiz.AddQuestion(qmrResponse);

			Question_TrueFalse qtfTrueFalse = new Question_TrueFalse();
			qtfTrueFalse.AddQuestionText("The sky is green.");
			qtfTrueFalse.SetCorrectValue(false);
			qzQuiz.AddQuestion(qtfTrueFalse);

			Question_ShortAnswer qsaShort = new Question_ShortAnswer();
			qsaShort.AddQuestionText("Capital of France?");
			qsaShort.AddCorrectAnswer("Paris", "Right");
			qzQuiz.AddQuestion(qsaShort);

			Question_Matching qmMatching = new Question_Matching();
			qmMatching.AddQuestionText("Match the animals.");
			qmMatching.AddMatchingPair("cat", "feline");
			qmMatching.AddMatchingPair("dog", "canine");
			qzQuiz.AddQuestion(qmMatching);

			Question_Sequencing qsSequence = new Question_Sequencing();
			qsSequence.AddQuestionText("Put them in order.");
			qsSequence.AddSequencedAnswers(new ArrayList(new string[] { "one", "two", "three" }));
			qzQuiz.AddQuestion(qsSequence);

			Question_PartialCredit qpcPartial = new Question_PartialCredit();
			qpcPartial.AddQuestionText("Name a capital.");
			qpcPartial.AddAnswerChoice("Paris", 5);
			qpcPartial.AddAnswerChoice("Rome", 3);
			qpcPartial.SetMaximumChoices(1);
			qzQuiz.AddQuestion(qpcPartial);

			Question_Paragraph qpParagraph = new Question_Paragraph();
			qpParagraph.AddQuestionText("Describe your day.");
			qzQuiz.AddQuestion(qpParagraph);

			Question_Explanation qeExplanation = new Question_Explanation();
			qeExplanation.AddQuestionText("The next part is about history.");
			qzQuiz.AddQuestion(qeExplanation);

			Question_Section qsSection = new Question_Section();
			qsSection.AddTitle("History");
			Question_TrueFalse qtfInSection = new Question_TrueFalse();
			qtfInSection.AddQuestionText("Rome was built in a day.");
			qtfInSection.SetCorrectValue(false);
			// The true/false question goes into the section rather than the quiz, so it is saved
			// inside the section's node instead of beside the other questions.
			qsSection.AddQuestion(qtfInSection);
			qzQuiz.AddQuestion(qsSection);

			QuizProperties qpProps = new QuizProperties();
			// The title is set by writing straight into the properties dictionary. With no
			// properties set, the tests expect the saved title to be "Untitled Quiz".
			qpProps._dictProperties["AssessmentTitle"] = "Example Quiz";
			qzQuiz.SetProperties(qpProps);

			Console.WriteLine("Saved: " + qzQuiz.Save(args[0]));
		}
	}
}
