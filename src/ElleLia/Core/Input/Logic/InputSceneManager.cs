using System;
using System.Linq;

namespace ElleLia.Core.Input.Logic
{
    public interface IInputSceneManager
    {
        /// <summary>
        /// UI input is on while any handler returns true.
        /// </summary>
        event Func<bool> EnableUiInput;

        UiInputLayout UiInputLayout { get; }
    }

    public class UiInputLayout
    {
        public InputActionEvents ClosePanel { get; } = new InputActionEvents();
    }

    public class InputActionEvents
    {
        public event Action OnPerformed;

        internal void Perform()
        {
            OnPerformed?.Invoke();
        }
    }

    public class InputSceneManager : IInputSceneManager
    {
        public event Func<bool> EnableUiInput;

        public UiInputLayout UiInputLayout { get; } = new UiInputLayout();

        public bool IsUiInputEnabled => EnableUiInput != null && EnableUiInput.GetInvocationList().Cast<Func<bool>>().Any(x => x());

        /// <summary>
        /// A key of the UI layout was pressed; its action performs only while UI input is on.
        /// </summary>
        public void Press(InputActionEvents p_action)
        {
            if (IsUiInputEnabled) p_action.Perform();
        }
    }
}
