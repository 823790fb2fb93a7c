/*
 * Defines the quiz namespace's WhatIs attribute, which holds a descriptive text for a class or
 * method and returns it from ToString with a fixed prefix. The parameterless constructor keeps the
 * default text, and any exception in the text constructor is printed and logged through Logs.
 */
using System;
using profile;
using quest;
using logs;

namespace quiz
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class WhatIsAttribute : Attribute
    {
        private string info = "Класс для работы с вопросами и ответами викторины";
        public WhatIsAttribute() { }
        public WhatIsAttribute(string info)
        {
            try
            {
                this.info = info;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Logs.LogError(DateTime.Now + " Не удаётся получить инфо для пользовательских атрибутов", this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }
        public override string ToString() => "Информация: " + info;
    }
}
