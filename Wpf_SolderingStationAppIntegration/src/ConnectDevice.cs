namespace Wpf_SolderingStationAppIntegration
{
    /// <summary>
    /// One entry of a dialog's list: a station (or application) name, the port it answered on and
    /// its individual id. The last two are null for entries that name an application only.
    /// </summary>
    public class ConnectDevice
    {
        /// <summary>
        /// Construct.
        /// </summary>
        /// <param name="name">Station or application name.</param>
        /// <param name="portName">Serial port name.</param>
        /// <param name="individualId">Individual id of the station.</param>
        public ConnectDevice(string name, string portName, string individualId)
        {
            Name = name;
            PortName = portName;
            IndividualId = individualId;
        }

        /// <summary>
        /// Station or application name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Serial port name.
        /// </summary>
        public string PortName { get; }

        /// <summary>
        /// Individual id of the station.
        /// </summary>
        public string IndividualId { get; }

        /// <summary>
        /// The text the dialogs' lists show: the name, then the individual id and the port when known.
        /// </summary>
        public override string ToString()
        {
            if (PortName == null)
            {
                return Name;
            }

            return string.IsNullOrEmpty(IndividualId) ? $"{Name} ({PortName})" : $"{Name} {IndividualId} ({PortName})";
        }
    }
}
