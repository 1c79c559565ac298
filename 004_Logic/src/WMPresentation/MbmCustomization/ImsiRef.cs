/*
 * Holds a mobile network reference made of a country code, a network code and a flag for a
 * three-digit network code. It handles no commands.
 */
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.ModelObject.Customization
{
    public class ImsiRef : ModelObjectBase
    {
        public int MCC { get; set; }
        public int MNC { get; set; }
        public bool HasThreeLetterMNC { get; set; }

        public ImsiRef() { }
        public override string ToString()
        {
            // For example, MCC 240 and MNC 1 with the flag false give "MCC = 240, MNC = 1, 3
            // Digits MNC = False".
            return "MCC = " + MCC + ", MNC = " + MNC + ", 3 Digits MNC = " + HasThreeLetterMNC;
        }

        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Empty override method
        /// </summary>
        /// <param name="message"></param>
        protected override void HandleCommandExecute(string message) {}

    }
}
