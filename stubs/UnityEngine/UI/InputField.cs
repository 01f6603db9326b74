// Stand-in for UnityEngine.UI.InputField: the player's type command sets its text.
namespace UnityEngine.UI
{
    public class InputField : Behaviour
    {
        public string text { get; set; } = "";

        public void ActivateInputField()
        {
        }

        internal override string Describe()
        {
            return $"InputField \"{text.Replace("\n", "\\n")}\"";
        }
    }
}
