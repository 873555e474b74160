using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The program's forms, the translator and the tool mode are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SFAdministrationTool.Tests
{
    /// <summary>
    /// Answers the program's modal dialogs while a test drives it: when a visible form of a given
    /// type appears, its answer runs on that form's own thread. Message boxes are counted and closed.
    /// Create it on the thread that then opens the dialogs (its timer ticks in their modal loops).
    /// </summary>
    sealed class DialogAnswers : IDisposable
    {
        readonly Timer _timer = new Timer { Interval = 50 };
        readonly List<KeyValuePair<Type, Action<Form>>> _answers = new List<KeyValuePair<Type, Action<Form>>>();
        readonly HashSet<Form> _answered = new HashSet<Form>();

        public int MessageBoxes { get; private set; }

        public DialogAnswers()
        {
            _timer.Tick += (s, e) => Answer();
            _timer.Start();
        }

        public DialogAnswers On<T>(Action<T> answer) where T : Form
        {
            _answers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => answer((T)f)));
            return this;
        }

        void Answer()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible || _answered.Contains(form))
                {
                    continue;
                }
                Action<Form> answer = _answers.Where(a => a.Key.IsInstanceOfType(form)).Select(a => a.Value).FirstOrDefault();
                if (answer == null && form.GetType().Name == "MessageBoxForm")
                {
                    MessageBoxes++;
                    answer = f => f.Close();
                }
                if (answer != null)
                {
                    _answered.Add(form);
                    form.BeginInvoke(answer, form);
                }
            }
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }

    /// <summary>
    /// Reaches the program's non-public members, as its own event handlers do.
    /// </summary>
    static class Priv
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object obj, string name)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Any);
                if (field != null)
                {
                    return (T)field.GetValue(obj);
                }
            }
            throw new MissingMemberException(obj.GetType().Name, name);
        }

        public static object Call(object obj, string name, params object[] args)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo method = t.GetMethods(Any).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null)
                {
                    return method.Invoke(obj, args);
                }
            }
            throw new MissingMemberException(obj.GetType().Name, name);
        }
    }
}
