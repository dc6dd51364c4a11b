namespace ProjectInfo
{
    /// <summary>
    /// Pairs a plugin class name with the assembly file that holds it.
    /// </summary>
    internal class AssemblyReference
    {
        private string name;
        private string assembly;

        /// <summary>
        /// The plugin class name
        /// </summary>
        public string Name { get => name; set => name = value; }

        /// <summary>
        /// The plugin assembly file name
        /// </summary>
        public string Assembly { get => assembly; set => assembly = value; }
    }
}
