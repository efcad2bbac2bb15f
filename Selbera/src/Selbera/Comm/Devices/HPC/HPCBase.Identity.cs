namespace Selbera.Comm.Devices
{
    /// <summary>
    /// The HPC's SCPI identification query, written from its caller (006 iHPC, which picks the model
    /// name by the product key in it, e.g. "P27b").
    /// </summary>
    public partial class HPCBase
    {
        /// <summary>
        /// *IDN? : the identification line as the instrument sends it.
        /// </summary>
        public iResponse<string> IDN()
        {
            return InnerGetString("*IDN?");
        }
    }
}
