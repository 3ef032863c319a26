// Stand-in for Prime31's Utils: logObject logs an object or the items of a list
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            var list = obj as IEnumerable;
            Debug.Log(list == null ? obj : "[" + string.Join(", ", list.Cast<object>()) + "]");
        }
    }
}
