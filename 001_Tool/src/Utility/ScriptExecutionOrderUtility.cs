using System.Linq;

using UnityEngine;
using UnityEditor;

namespace Tool.Utility
{
    [InitializeOnLoad]
    public static class ScriptExecutionOrderUtility
    {
        public const int FASTEST_EXCUTION_ORDER = -32000;
        public const int LATEST_EXECUTION_ORDER = 32000;


        /// <summary>
        /// 設定script執行順序
        /// </summary>
        /// <typeparam name="T">script pf</typeparam>
        /// <param name="order">設定之順序</param>
        public static void SetScriptExecutionOrder<T>(int order) where T : MonoBehaviour
        {
            // Keeps the order within ±32000.
            order = Mathf.Clamp(order, FASTEST_EXCUTION_ORDER, LATEST_EXECUTION_ORDER);
            string scriptName = typeof(T).Name;
            // Matches on class name alone and takes the first script found.
            MonoScript script = MonoImporter.GetAllRuntimeMonoScripts().FirstOrDefault(row => row.name == scriptName);

            // Writes only when a script of that name is found and its stored order differs.
            if (null != script && MonoImporter.GetExecutionOrder(script) != order)
            {
                MonoImporter.SetExecutionOrder(script, order);
            }
        }
    }
}
