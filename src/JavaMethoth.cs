using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Jint;
using Jint.Native;

namespace WebJavaMethod
{
    /// <summary>
    /// Holds the column formulas (JavaScript functions) and runs them with Jint. Every call
    /// takes a lock, so the receiving thread may call it too.
    /// </summary>
    public class JavaMethoth : UserControl
    {
        private Engine jsEngine = new Engine();
        private readonly object lockJs = new object();

        public void ClearFunc()
        {
            lock (lockJs)
            {
                jsEngine = new Engine();
            }
        }

        /// <summary>
        /// Registers the function that strFun defines. False when the text does not run or
        /// defines no function of the name it declares.
        /// </summary>
        public bool bAddFunc(string strFun)
        {
            Match m = Regex.Match(strFun, @"^\s*function\s+([A-Za-z_$][\w$]*)\s*\(", RegexOptions.IgnoreCase);
            if (!m.Success)
                return false;
            lock (lockJs)
            {
                try
                {
                    jsEngine.Execute(strFun);
                    return jsEngine.GetValue(m.Groups[1].Value).IsObject();
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Runs the registered function funName with the arguments and returns its result as text.
        /// </summary>
        public string ExcuteFunc(string funName, object[] parms)
        {
            lock (lockJs)
            {
                JsValue[] args = new JsValue[parms.Length];
                for (int i = 0; i < parms.Length; i++)
                    args[i] = JsValue.FromObject(jsEngine, parms[i]);
                return jsEngine.Invoke(funName, args).ToString();
            }
        }
    }
}
