using Cysavik.Kernel;

namespace CaseManagement
{
    /// <summary>
    /// Runs the cases of a case registry over the communication channel. Running the cases is not
    /// written yet: a start only records the registry and the loop flag.
    /// </summary>
    class CaseScheduler
    {
        private BSCaseRegistry registry;
        private bool loop;

        public void StartCaseStimulation(BSCaseRegistry registry)
        {
            StartCaseStimulation(registry, false);
        }

        public void StartCaseStimulation(BSCaseRegistry registry, bool loop)
        {
            this.registry = registry;
            this.loop = loop;
        }

        public void StopCaseStimulation()
        {
            registry = null;
        }

        /// <summary>
        /// Switches the selected case on or off.
        /// </summary>
        public void ActiveSwitch(BSCaseRegistry registry)
        {
            if (registry.SelectedItem != null)
                registry.SelectedItem.Active = !registry.SelectedItem.Active;
        }
    }
}
