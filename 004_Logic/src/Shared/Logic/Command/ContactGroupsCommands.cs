/*
 * Routes command messages for ContactGroups, which are always executable: "AddGroup" creates and
 * saves a new group, starts editing it and selects it, and any other message is ignored.
 */
using Calvalin.Mbm.ModelObject;



namespace Calvalin.Mbm.ModelComponent
{
    partial class ContactGroups
    {
        protected override bool mCanExecute { get { return true; } }

        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case "AddGroup":
                    CommandAddGroup();
                    break;
            }
        }
        void CommandAddGroup()
        {
            ContactGroupObject temp = this.AddGroup();
            temp.StartEdit();
            SelectedGroup = temp;
        }

    }

}
