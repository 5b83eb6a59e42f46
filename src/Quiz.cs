using System;
using System.Collections;
using System.Xml;

namespace QW_API
{
	/// <summary>
	/// Writes the quiz out to xml file.
	/// </summary>
	public class Quiz
	{
		private ArrayList _alQuestions = new ArrayList();
        private QuizProperties _qpProps = null;
        /// <summary>
        /// Gets the list of Question from the quiz.
        /// </summary>
        public ArrayList alQuestions
        {
            get
            {
                return _alQuestions;
            }
        }
        /// <summary>
        /// Adds the question to the list for this quiz
        /// </summary>
        /// <param name="item">The question to add.</param>
        public void AddQuestion(QuestionBase item)
        {
            // Numbers are 1-based and follow insertion order; a question added to a section list
            // directly never passes through here and keeps whatever number it had.
            item._QuestionNumber = _alQuestions.Count + 1;
            _alQuestions.Add(item);
        }

        /// <summary>
        /// Sets all properties to the specified values as set in the QuizProperties class.
        /// </summary>
        /// <param name="properties">The properties for the quiz.</param>
        public void SetProperties(QuizProperties properties)
        {
            _qpProps = properties;
        }
        /// <summary>
        /// Saves the question to the specified path. You must put the full file path
        /// in the string. Will Overwrite any existing file. Same as the 'Save As' method.
        /// </summary>
        /// <param name="QuizPath">The full file path and name of the quiz to be written.</param>
        /// <returns>True if operation was successful.</returns>
        public bool Save(string QuizPath)
        {
            try
            {
                // With no properties set, the quiz is saved with the default header values.
                if (_qpProps == null)
                    _qpProps = new QuizProperties();

                // Open and create a file
                XmlFileWriter xmlfwrite = new XmlFileWriter(QuizPath, _qpProps.alGetListArrayProperties() );

                // One formatter is shared across the whole tree, including nested sections.
                Formatter format = new Formatter();

                // go through each question format and write out
                vSaveRecursive(null, _alQuestions, format, xmlfwrite);

                // Close the file and clean up
                if (xmlfwrite.Save())
                    return true;
                else return false;
            }
            catch(Exception e)
            {
                ExceptionLog.vHandleException(e);
            }
            // Any exception is logged and reported as false, so callers only see success or
            // failure.
            return false;
        }

        /// <summary>
        /// Writes questions in list order under the given element, or under the quiz root when it
        /// is null, and goes down into each section's own list. An exception stops the rest of the
        /// list and is passed up to Save, which logs it once and returns false without writing a
        /// partial file.
        /// </summary>
        private void vSaveRecursive(XmlElement xNodeLocation, ArrayList alQuestions, Formatter f, XmlFileWriter xmlfwriter)
		{
			// for each question
			foreach(QuestionBase qQuestionBase in alQuestions)
			{
                //Call appropriate formatter
                if (qQuestionBase._Type != QuestionType.Sections)
                {
                    QuestionField qfQuestionRecord;

                    qfQuestionRecord = f.qfFormatOne(qQuestionBase);

                    // The returned element is only used for sections, so it is ignored here.
                    xmlfwriter.AddQuestion(xNodeLocation, qfQuestionRecord.Type, qfQuestionRecord.NID, qfQuestionRecord.Fields);
                }
                // Write the section out to file (first)
                 else
                {
                    QuestionField qfQuestionRecord;
                    XmlElement xeLocation;

                    qfQuestionRecord = f.qfFormatOne(qQuestionBase);
                    // For a section node AddQuestion returns its inner Nodes element, so the
                    // nested questions are written inside the section; any other type gives
                    // null, which would put them at the root.
                    xeLocation = xmlfwriter.AddQuestion(xNodeLocation, qfQuestionRecord.Type, qfQuestionRecord.NID, qfQuestionRecord.Fields);

                    // now Write the question for the section if there is any
                    if(qQuestionBase.alQuestions.Count > 0)
                        vSaveRecursive(xeLocation, qQuestionBase.alQuestions, f, xmlfwriter);
                }
			}								
		}
	}
}
