/*
 * Plain data holder for one network entry: availability, name, network code and RAT number. Its
 * auto-properties raise no change notifications.
 */
namespace Calvalin.Mbm.ModelObject
{
    public class NetworkDataObject: ModelObjectBase
    {
        public string Availability { get; set; }
        public string Name { get; set; }
        public string NetworkCode { get; set; }
        public int RAT { get; set; }

        #region Construction
        /// <summary>
        /// NetworkData.
        /// </summary>
        public NetworkDataObject()
        {

        }

        #endregion

        /// <summary>
        /// Reports commands as always runnable, though none are handled.
        /// </summary>
        protected override bool mCanExecute
        {
            get
            {
                return true;
            }
        }

        protected override void HandleCommandExecute(string message)
        {
        }
    }
}
