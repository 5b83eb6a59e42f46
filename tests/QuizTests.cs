/*
 * Checks the XML that Quiz.Save writes by saving quizzes into a fresh temporary folder and reading
 * each file back with XmlDocument and XPath. Each test builds its questions and wraps them in a
 * quiz through qzQuizOf. It saves through xdSave and reads properties with sProperty on nodes
 * found by xnQuestion or xnAssessment. Exceptions raised through the static
 * ExceptionLog.ExceptionAdded event are collected in _alLogged from construction until Dispose, so
 * a test can assert that a save logged nothing or exactly one error.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using QW_API;
using Xunit;

namespace QW_API.Tests
{
	/// <summary>
	/// Saves quizzes through Quiz.Save and reads the files back with System.Xml. The tests share
	/// the static ExceptionLog, so they stay in one class and run one after another.
	/// </summary>
	public class QuizTests : IDisposable
	{
		/// <summary>
		/// Filled by vOnException; tests that expect a clean save end with Assert.Empty on it.
		/// </summary>
		private ArrayList _alLogged = new ArrayList();
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own folder under the
		/// temp path. The constructor creates the folder and Dispose deletes it with its files.
		/// </summary>
		private string _sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public QuizTests()
		{
			Directory.CreateDirectory(_sFolder);
			ExceptionLog.ExceptionAdded += vOnException;
		}

		public void Dispose()
		{
			// The event is static, so without this removal the handler of a finished test would
			// keep receiving exceptions from later tests and keep this instance alive.
			ExceptionLog.ExceptionAdded -= vOnException;
			Directory.Delete(_sFolder, true);
		}

		private void vOnException(Exception ex)
		{
			_alLogged.Add(ex);
		}

		/// <summary>
		/// Saves the quiz to a new file in the test folder and loads it.
		/// </summary>
		private XmlDocument xdSave(Quiz qzQuiz)
		{
			// A fresh name per call lets one test save the same quiz twice without overwriting the
			// first file.
			string sPath = Path.Combine(_sFolder, Guid.NewGuid() + ".xml");
			// Asserting here makes a failed save fail the test at the save rather than at Load of
			// a file that was never written.
			Assert.True(qzQuiz.Save(sPath));
			XmlDocument xdDoc = new XmlDocument();
			xdDoc.Load(sPath);
			return xdDoc;
		}

		private static Quiz qzQuizOf(params QuestionBase[] aqbQuestions)
		{
			Quiz qzQuiz = new Quiz();
			foreach (QuestionBase qbQuestion in aqbQuestions)
				qzQuiz.AddQuestion(qbQuestion);
			return qzQuiz;
		}

		/// <summary>
		/// The value of the named property under the given node, or null when it is missing.
		/// </summary>
		private static string sProperty(XmlNode xnNode, string sName)
		{
			// The name is pasted into the XPath inside single quotes, so it must not contain an
			// apostrophe.
			XmlAttribute xaValue = (XmlAttribute)xnNode.SelectSingleNode("Properties/Property[@Name='" + sName + "']/@value");
			return xaValue == null ? null : xaValue.Value;
		}

		private static XmlNode xnQuestion(XmlDocument xdDoc, string sNID)
		{
			// Only direct children of the assessment node's Nodes match, so a question nested in a
			// section is not found here and has to be looked up under the section node.
			return xdDoc.SelectSingleNode("//Node[@Type='AssessmentNode']/Nodes/Node[@NID='" + sNID + "']");
		}

		private static XmlNode xnAssessment(XmlDocument xdDoc)
		{
			return xdDoc.SelectSingleNode("//Node[@Type='AssessmentNode']");
		}

		[Fact]
		public void Save_WritesDefaultHeaderAndSettings()
		{
			Question_Paragraph qpParagraph = new Question_Paragraph();
			XmlDocument xdDoc = xdSave(qzQuizOf(qpParagraph));

			Assert.Equal("Untitled Quiz", sProperty(xnAssessment(xdDoc), "AssessmentTitle"));
			// The identifier must be exactly eight digits; NextID is compared as text.
			Assert.Matches("^[0-9]{8}$", xdDoc.SelectSingleNode("/Root/Settings/UniqueID").InnerText);
			Assert.Equal("3", xdDoc.SelectSingleNode("/Root/Settings/NextID").InnerText);
			Assert.Equal("8", sProperty(xnQuestion(xdDoc, "49"), "QEPropsLines"));
		}

		[Fact]
		public void SetProperties_WritesHeaderProperty()
		{
			Quiz qzQuiz = qzQuizOf(new Question_Explanation());
			QuizProperties qpProps = new QuizProperties();
			qpProps._dictProperties["AssessmentTitle"] = "Capitals";
			qzQuiz.SetProperties(qpProps);

			Assert.Equal("Capitals", sProperty(xnAssessment(xdSave(qzQuiz)), "AssessmentTitle"));
		}

		[Fact]
		public void Save_WritesEachKindInOrderAdded()
		{
			Question_MultipleChoice qmcChoice = new Question_MultipleChoice();
			qmcChoice.AddQuestionText("Which is red; or = blue?");
			qmcChoice.AddAnswerChoice("Red", "Yes", true);
			qmcChoice.AddAnswerChoice("Blue sky", "No", false);
			qmcChoice.AddAnswerChoice("Green", "", false);
			Question_MultipleResponse qmrResponse = new Question_MultipleResponse();
			qmrResponse.AddAnswerChoice("2", "y", true);
			qmrResponse.AddAnswerChoice("3", "y", true);
			qmrResponse.AddAnswerChoice("4", "n", false);
			Question_TrueFalse qtfTrueFalse = new Question_TrueFalse();
			qtfTrueFalse.SetCorrectValue(false);
			qtfTrueFalse.SetAnswerFeedbacks("t fb", "f fb");
			Question_ShortAnswer qsaShort = new Question_ShortAnswer();
			qsaShort.AddCorrectAnswer("Paris", "");
			qsaShort.AddCorrectAnswer("paris ville", "");
			Question_Matching qmMatching = new Question_Matching();
			qmMatching.AddMatchingPair("cat", "big feline");
			qmMatching.AddMatchingPair("dog", "canine");

			XmlDocument xdDoc = xdSave(qzQuizOf(qmcChoice, qmrResponse, qtfTrueFalse, qsaShort, qmMatching,
				new Question_Paragraph(), new Question_Explanation()));

			XmlNode xnChoice = xnQuestion(xdDoc, "45");
			Assert.Equal("QEMultipleChoiceQuestion", xnChoice.Attributes["Type"].Value);
			// Text is expected URL-encoded: spaces become +, and ';', '=' and '?' become %3b, %3d
			// and %3f. A ';' inside the text therefore never looks like the separator between list
			// entries.
			Assert.Equal("Which+is+red%3b+or+%3d+blue%3f", sProperty(xnChoice, "QEPropsQuestion"));
			// After a leading True, each choice is written as flag;text;feedback in the order
			// added. For example, (Red, Yes, true) gives True;Red;Yes, and Green's empty feedback
			// leaves the string ending in ';'.
			Assert.Equal("True;True;Red;Yes;False;Blue+sky;No;False;Green;", sProperty(xnChoice, "QEPropsMultipleChoice"));
			Assert.Equal("True;True;2;y;True;3;y;False;4;n", sProperty(xnQuestion(xdDoc, "46"), "QEPropsMultipleResponse"));
			Assert.Equal("True;False;True;t+fb;True;False;f+fb", sProperty(xnQuestion(xdDoc, "47"), "QEPropsTrueFalse"));
			// Acceptable answers are joined with ';' in the order added, each encoded on its own.
			Assert.Equal("Paris;paris+ville", sProperty(xnQuestion(xdDoc, "42"), "QEPropsAcceptableAnswers"));
			// Matching pairs are flattened as left;right for each pair in turn.
			Assert.Equal("cat;big+feline;dog;canine", sProperty(xnQuestion(xdDoc, "43"), "QEPropsMatching"));
			Assert.Equal("QEEssayQuestion", xnQuestion(xdDoc, "49").Attributes["Type"].Value);
			Assert.Equal("QEExplanationQuestion", xnQuestion(xdDoc, "50").Attributes["Type"].Value);
			Assert.Empty(_alLogged);
		}

		[Fact]
		public void Sequencing_KeepsTheOrderGiven()
		{
			string[] asAnswers = { "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten", "eleven", "twelve" };
			Question_Sequencing qsSequence = new Question_Sequencing();
			qsSequence.AddSequencedAnswers(new ArrayList(asAnswers));

			// The expected value is simply the twelve inputs joined by ';', so any reordering,
			// such as a sort of the strings, fails the test.
			XmlNode xnNode = xnQuestion(xdSave(qzQuizOf(qsSequence)), "44");

			Assert.Equal(string.Join(";", asAnswers), sProperty(xnNode, "QEPropsSequencing"));
		}

		[Fact]
		public void PartialCredit_WritesChoicesAndMaximum()
		{
			Question_PartialCredit qpcSet = new Question_PartialCredit();
			qpcSet.AddAnswerChoice("Paris", 5);
			qpcSet.AddAnswerChoice("Rome", 0);
			qpcSet.SetMaximumChoices(2);
			Question_PartialCredit qpcDefault = new Question_PartialCredit();
			qpcDefault.AddQuestionText("No maximum");
			qpcDefault.AddAnswerChoice("X", 1);

			// Both partial-credit questions are expected under NID 48. SelectNodes returns them in
			// document order, so index 0 is qpcSet and index 1 is qpcDefault.
			XmlNodeList xnlNodes = xdSave(qzQuizOf(qpcSet, qpcDefault)).SelectNodes("//Node[@NID='48']");

			Assert.Equal("False;5;Paris;;0;Rome", sProperty(xnlNodes[0], "QEPropsPartialCredit"));
			Assert.Equal("2", sProperty(xnlNodes[0], "QEPropsMaxAnswers"));
			// qpcDefault never calls SetMaximumChoices, so this checks the default of 1.
			Assert.Equal("1", sProperty(xnlNodes[1], "QEPropsMaxAnswers"));
			Assert.Equal("No+maximum", sProperty(xnlNodes[1], "QEPropsQuestion"));
			Assert.Empty(_alLogged);
		}

		[Fact]
		public void Section_HoldsItsQuestions()
		{
			Question_Section qsSection = new Question_Section();
			qsSection.AddTitle("Part Two");
			qsSection.AddQuestion(new Question_TrueFalse());

			XmlDocument xdDoc = xdSave(qzQuizOf(qsSection, new Question_Paragraph()));

			// The section sits directly under the assessment at NID 2, and its true/false is found
			// only under the section's own Nodes. The paragraph added after it is still a
			// top-level question.
			XmlNode xnSection = xnQuestion(xdDoc, "2");
			Assert.Equal("Part Two", sProperty(xnSection, "SectionTitle"));
			Assert.NotNull(xnSection.SelectSingleNode("Nodes/Node[@NID='47']"));
			Assert.NotNull(xnQuestion(xdDoc, "49"));
		}

		/// <summary>
		/// A section that holds no question object makes the save fail.
		/// </summary>
		private static Quiz qzFailingQuiz()
		{
			Question_Section qsSection = new Question_Section();
			// The null entry in the section is what makes Save fail in the error tests below.
			qsSection.AddQuestion(null);
			return qzQuizOf(qsSection, new Question_Paragraph());
		}

		[Fact]
		public void Error_IsLoggedOnceAndSaveReturnsFalse()
		{
			string sPath = Path.Combine(_sFolder, "quiz.xml");

			Assert.False(qzFailingQuiz().Save(sPath));

			// Assert.Single also checks that the event fired exactly once. The same exception
			// object must be the one ExceptionLog stores at iLastExceptionIndex.
			Exception exLogged = Assert.Single(_alLogged) as Exception;
			Assert.Same(exLogged, ExceptionLog.lstExceptionLog[ExceptionLog.iLastExceptionIndex]);
			// A failed save must leave no file at the path.
			Assert.False(File.Exists(sPath));
		}

		[Fact]
		public void Error_WithNoSubscriberIsStillLogged()
		{
			// Dispose removes the handler again afterwards, and removing a handler that is no
			// longer attached does nothing.
			ExceptionLog.ExceptionAdded -= vOnException;
			// Counted before the save because the log is static and may already hold entries from
			// earlier tests.
			int iLogged = ExceptionLog.lstExceptionLog.Count;

			Assert.False(qzFailingQuiz().Save(Path.Combine(_sFolder, "quiz.xml")));
			Assert.Equal(iLogged + 1, ExceptionLog.lstExceptionLog.Count);
		}

		[Fact]
		public void Save_ToMissingFolderReturnsFalse()
		{
			Quiz qzQuiz = qzQuizOf(new Question_Paragraph());

			Assert.False(qzQuiz.Save(Path.Combine(_sFolder, "missing", "quiz.xml")));
		}

		[Fact]
		public void Save_TwiceWritesTheSameQuestions()
		{
			Question_MultipleChoice qmcChoice = new Question_MultipleChoice();
			qmcChoice.AddAnswerChoice("Blue sky", "", true);
			Question_ShortAnswer qsaShort = new Question_ShortAnswer();
			qsaShort.AddCorrectAnswer("paris ville", "");
			Question_Matching qmMatching = new Question_Matching();
			qmMatching.AddMatchingPair("cat", "big feline");
			Question_Sequencing qsSequence = new Question_Sequencing();
			qsSequence.AddSequencedAnswers(new ArrayList(new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12" }));
			Quiz qzQuiz = qzQuizOf(qmcChoice, new Question_TrueFalse(), qsaShort, qmMatching, qsSequence);

			XmlNode xnFirst = xnAssessment(xdSave(qzQuiz)).SelectSingleNode("Nodes");
			// The second save of the same Quiz object must give the same five top-level nodes,
			// each with the same NID and identical Properties OuterXml. This shows that one save
			// does not change what a later save writes.
			XmlNode xnSecond = xnAssessment(xdSave(qzQuiz)).SelectSingleNode("Nodes");

			Assert.Equal(5, xnSecond.ChildNodes.Count);
			for (int i = 0; i < 5; i++)
			{
				Assert.Equal(xnFirst.ChildNodes[i].Attributes["NID"].Value, xnSecond.ChildNodes[i].Attributes["NID"].Value);
				Assert.Equal(xnFirst.ChildNodes[i]["Properties"].OuterXml, xnSecond.ChildNodes[i]["Properties"].OuterXml);
			}
			Assert.Empty(_alLogged);
		}
	}
}
