/*
 * Stand-in for Unity's event type (namespace UnityEngine.Events): a list of listeners.
 */
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) { listeners.Add(a); }
        public void RemoveListener(UnityAction a) { listeners.Remove(a); }
        public void Invoke() { foreach (var a in listeners.ToArray()) a(); }
    }
}
