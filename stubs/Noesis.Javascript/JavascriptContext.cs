// Stand-in for the Noesis.Javascript V8 wrapper, which is Windows only and served by no registry
// here: the members the program calls, handing the script on to the Jint interpreter.
using System;
using Jint;

namespace Noesis.Javascript
{
    public class JavascriptContext : IDisposable
    {
        private Engine mEngine = new Engine();

        /// <summary>
        /// Runs the script and returns its value as a .NET object, e.g. true for "5>3".
        /// </summary>
        public object Run(string script)
        {
            return mEngine.Evaluate(script).ToObject();
        }

        public void Dispose()
        {
            mEngine.Dispose();
        }
    }
}
