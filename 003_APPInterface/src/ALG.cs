/*
 * Builds diagnostic text about call sites from reflection and the runtime stack trace.
 * GetMethodInfo describes itself and then its caller. GetMethodInfo_Short gives only the caller,
 * as "Class.Method". Both read frame 1 of a new StackTrace, which is the method that called them
 * directly.
 */
using System;
using System.Reflection;
using System.Diagnostics;

namespace APP_Interface
{
    class ALG
    {
        public static string GetMethodInfo()
        {
            String strMethodInfo = ""; //--存储Log信息

            // These four lines describe GetMethodInfo itself. They always name ALG and
            // GetMethodInfo, whoever the caller is.
            strMethodInfo += "【当前方法】命名空间名:\t\t\t" + MethodBase.GetCurrentMethod().DeclaringType.Namespace + "\n";
            strMethodInfo += "【当前方法】类名（不包括命名空间）:\t" + MethodBase.GetCurrentMethod().DeclaringType.Name + "\n";
            strMethodInfo += "【当前方法】类名（包括命名空间）:\t" + MethodBase.GetCurrentMethod().DeclaringType.FullName + "\n";
            strMethodInfo += "【当前方法】方法名:\t\t\t" + MethodBase.GetCurrentMethod().Name + "\n";
            strMethodInfo += "\n";
            StackTrace m_methodStackTrace = new StackTrace(true); //--1act为声明函数调用GetMethodInfo的函数的栈信息，2act为上2栈，依次向上
            // Frame 0 is GetMethodInfo and frame 1 is its direct caller. The parent section
            // therefore changes with each call site.
            MethodBase m_methodFatherMethod = m_methodStackTrace.GetFrame(1).GetMethod();  //--这里获取 1act,也就是调用此函数的父函数        
            strMethodInfo += "【父方法】命名空间名:\t\t\t" + m_methodFatherMethod.DeclaringType.Namespace + "\n";
            strMethodInfo += "【父方法】类名（不包括命名空间）:\t" + m_methodFatherMethod.DeclaringType.Name + "\n";
            strMethodInfo += "【父方法】类名（包括命名空间）:\t\t" + m_methodFatherMethod.DeclaringType.FullName + "\n";
            strMethodInfo += "【父方法】方法名:\t\t\t" + m_methodFatherMethod.Name + "\n";
            return strMethodInfo;
        }

        public static string GetMethodInfo_Short()
        {
            StackTrace m_methodStackTrace = new StackTrace(true); //--1act为声明函数调用GetMethodInfo的函数的栈信息，2act为上2栈，依次向上
            MethodBase m_methodFatherMethod = m_methodStackTrace.GetFrame(1).GetMethod();  //--这里获取 1act,也就是调用此函数的父函数        

            // For a caller method Bar in class Foo this returns "Foo.Bar", without the namespace.
            return m_methodFatherMethod.DeclaringType.Name + "." + m_methodFatherMethod.Name;
        }
    }
}
