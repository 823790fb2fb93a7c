/*
 * Holds one quiz attempt as three strings (person, quiz name, result), set through the constructor
 * or properties, and prints them on one console line.
 */
namespace result
{
    /*
     *  Класс "Результат прохождения" 
     */
    class Results
    {
        private string namePerson;
        private string nameQuiz;
        private string result;

        /// <summary>
        /// Leaves all three fields null; ShowResult then prints them as empty text.
        /// </summary>
        public Results()
        {
        }

        public Results(string namePerson, string nameQuiz, string result)
        {
            this.namePerson = namePerson;
            this.nameQuiz = nameQuiz;
            this.result = result;
        }

        public string NamePerson
        {
            get { return namePerson; }
            set { namePerson = value; }
        }

        public string NameQuiz
        {
            get { return nameQuiz; }
            set { nameQuiz = value; }
        }

        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// Метод выводит текст с информацией о прохождении квиза
        /// </summary>
        public void ShowResult()
        {
            // Write adds no newline, so repeated calls run together. For example, "P", "Q", "R"
            // prints P: "Q" - R.
            System.Console.Write(namePerson + ": \"" + nameQuiz + "\" - " + result);
        }
    }
}
