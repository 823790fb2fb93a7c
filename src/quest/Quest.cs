/*
 * Holds one quiz question with parallel arrays of answer numbers and answer texts, and prints it.
 * ShowQuest pairs number[i] with answer[i] for each answer, so number must be at least as long as
 * answer.
 */
using System;

namespace quest
{
    internal class Quest
    {
        private string question;
        private int[] number;
        private string[] answer;

        public Quest(string question, int[] number, string[] answer)
        {
            this.question = question;
            this.number = number;
            this.answer = answer;
        }

        public string Question
        {
            get { return question; }
            set
            {
                question = value;
            }
        }
        public int[] Number
        {
            get { return number; }
            set{ number = value; }
        }
        public string[] Answer
        {
            get { return answer; }
            set { answer = value; }
        }

        public void ShowQuest()
        {
            Console.WriteLine(question);
            for (int i = 0; i < answer.Length; i++)
            {
                // Trim removes every '+' at either end of the answer text before it is shown; a
                // '+' inside the text is kept.
                Console.WriteLine($"{number[i]}. {answer[i].Trim('+')}");
            }
            Console.WriteLine();
        }
    }
}
