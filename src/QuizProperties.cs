/*
 * Holds the quiz header settings as a Hashtable of string keys to string values, filled with
 * defaults when the object is built. A caller can replace the whole table through the property, or
 * change single entries in it, before passing the object to Quiz.SetProperties. When saving,
 * Quiz.Save builds a default instance if none was set. It then hands alGetListArrayProperties'
 * flat key/value list to XmlFileWriter, whose CreateHeaderProperties turns each pair into one
 * Property element.
 */
using System;
using System.Collections;

namespace QW_API
{
    /// <summary>
    /// Dictionary with all of the data included for the header of the quiz.
    /// dictProperties is the public member of the class that contains the dictionary.
    /// </summary>
    public class QuizProperties
    {
        /// <summary>
        /// Gives direct access to the live table, so changes made through it appear in the next
        /// save without any copy step.
        /// </summary>
        public Hashtable _dictProperties
        {
            get { return dictProperties; }
            // Assigning here drops every default, so only the keys in the new table are written.
            // Keys and values are cast to string when written, so the new table should hold only
            // strings.
            set { dictProperties = value; }
        }

        private Hashtable dictProperties = new Hashtable();
        /// <summary>
        /// Creates a hastable with all of the properties not already set
        /// pre-fills default values.
        /// </summary>
        public QuizProperties()
        {
            // Hashtable.Add throws on a key that is already present, so each key may appear only
            // once in this list; a second Add with the same key makes the constructor throw.
            dictProperties.Add("AssessmentTitle", "Untitled Quiz");
            // Some values pack several parts into one string separated by semicolons. The whole
            // string is written as a single value attribute and is never split here.
            dictProperties.Add("QEQPropsTimeLimit", "False;;Minutes");
			dictProperties.Add("QEQPropsInstructions", "true;When you click the next button the quiz will begin. Do your best to answer each question correctly. Good Luck!");
			dictProperties.Add("QEQPropsPassScore", "80");
			dictProperties.Add("QEQPropsRandomize", "false;10");
			dictProperties.Add("QEQPropsFeedbackLevel", "End Of Quiz");
			dictProperties.Add("QEQPropsAskForName", "false");
			dictProperties.Add("QEQPropsRandomizeOptions", "false");
			dictProperties.Add("PropsAssessmentDescription", "Undescribed Question Writer Quiz");
			dictProperties.Add("PropsAssessmentVersion", "1.0");
			dictProperties.Add("PropsAssessmentISBN", "NA");
			dictProperties.Add("PropsAssessmentServerURL", "false;your@email.com");
			dictProperties.Add("PropsAssessmentNextURL", "false;http://");
			dictProperties.Add("QEQPropsMaximizeInBrowser", "true");
			dictProperties.Add("QEQPropsSendBeforeFeedback", "false");
			dictProperties.Add("QEQPropsDisplayPassingScore", "true");
			dictProperties.Add("QEQPropsCharset", "true;ISO-8859-15");
			dictProperties.Add("QEQPropsDisplayPassFail", "true;Passed;Failed");
			dictProperties.Add("QEQPropsPrint", "true");
			dictProperties.Add("QEQPropsEmail", "False;your@email.com");
			dictProperties.Add("QEQPropsDisplayUserScore", "true");
			dictProperties.Add("QEQPropsNumbering", "true");
			dictProperties.Add("QEQPropsDisplayPointValue", "true");
			dictProperties.Add("QEQPropsRotateReportForPrinting", "true");
			dictProperties.Add("QEQPropsShowPercentage", "true");
			dictProperties.Add("QEQPropsShowPoints", "true");
			dictProperties.Add("QEQPropsShowResult", "true");
			dictProperties.Add("QEQPropsShowTotalPossible", "true");
			dictProperties.Add("QEQPropsDisplayReport", "true");
			dictProperties.Add("QEQPropsUseImageZoom", "true");
			dictProperties.Add("QEQPropsFontOverrideTitle", "false;Choose Font");
			dictProperties.Add("QEQPropsFontOverride", "false;Choose Font");
			dictProperties.Add("QEQPropsJPEGQuality", "80");
			dictProperties.Add("QEQPropsReportAfterFeedback", "false");
			dictProperties.Add("QEQPropsAlternates", "5");
			dictProperties.Add("QEQLabelLoading", "Loading . . .");
			dictProperties.Add("QEQLabelSending", "Sending Responses . . .");
			dictProperties.Add("QEQLabelFinished", "Finished");
			dictProperties.Add("QEQLabelFIBPrompt", "Type your answer:  ");
			dictProperties.Add("QEQLabelMouseOver", "Mouse over to zoom");
			dictProperties.Add("QEQLabelYouAnswered", "Your Answer:");
			dictProperties.Add("QEQLabelAllowableAnswers", "Allowable Answers:");
			dictProperties.Add("QEQLabelPoints", "points");
			dictProperties.Add("QEQLabelQuestionOf1", "Question");
			dictProperties.Add("QEQLabelQuestionOf2", "of");
			dictProperties.Add("QEQLabelQuizFinished", "You have reached the end of the quiz. You may still go back and change your answers. Click next when you are sure you want to move on.");
			dictProperties.Add("QEQLabelQuizAuthor", "Quiz Author");
			dictProperties.Add("QEQLabelPC1", "Out of a possible ");
			dictProperties.Add("QEQLabelPC2", ", you scored ");
			dictProperties.Add("QEQLabelEssayFeedback", "Essay question not marked automatically.");
			dictProperties.Add("QEQLabelNamePrompt", "Name or User ID: ");
			dictProperties.Add("QEQLabelNextButton", "next");
			dictProperties.Add("QEQLabelBackButton", "back");
			dictProperties.Add("QEQLabelNextForFeedback", "Click next to view reports and feedback.");
			dictProperties.Add("QEQLabelReportString", "Summary Report");
			dictProperties.Add("QEQLabelYourScore", "Your Score:");
			dictProperties.Add("QEQLabelYourScorePercentage", "Your Score (percentage)");
			dictProperties.Add("QEQLabelTotalPossiblePoints", "Total Possible Score (points)");
			dictProperties.Add("QEQLabelPassingScore", "Passing Score:");
			dictProperties.Add("QEQLabelTestStatus", "Test Status:");
			dictProperties.Add("QEQLabelPassStatus", "Pass");
			dictProperties.Add("QEQLabelFailStatus", "Fail");
			dictProperties.Add("QEQLabelMessageText", "Message");
			dictProperties.Add("QEQLabelQuizCandidate", "Quiz Candidate");
			dictProperties.Add("QEQLabelPrintString", "Print");
			dictProperties.Add("QEQLabelEmailString", "Email");
			dictProperties.Add("QEQPropsDisplayTitle", "true");
        }
        /// <summary>
        /// This is an internal method to return an array list with the properties keys and values
        /// side by side in the array list.
        /// </summary>
        /// <returns>A fully populated arraylist</returns>
        internal ArrayList alGetListArrayProperties()
        {
            // Flattens the table into alternating key and value items, so the list always has an
            // even length. For example, the PassScore entry becomes "QEQPropsPassScore" followed
            // by "80". CreateHeaderProperties relies on this pairing: it reads index i as the name
            // and i+1 as the value, stepping by 2.
            ArrayList returnPropoerties = new ArrayList();
            // Hashtable enumeration follows hash order, not the order of the Add calls, so the
            // header properties are written in that order.
            foreach (DictionaryEntry de in dictProperties)
            {
                returnPropoerties.Add(de.Key);
                returnPropoerties.Add(de.Value);
            }
            return returnPropoerties;
        }
    }
}
