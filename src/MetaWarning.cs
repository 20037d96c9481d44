namespace Core.AlgoFormat
{
    /// <summary>
    /// The redeclared properties still take the constructor arguments, so equality and
    /// deconstruction use Code and Message.
    /// </summary>
    public record MetaWarning(string Code, string Message)
    {
        /// <summary>
        /// Gets or initializes the code
        /// </summary>
        public string Code { get; init; } = Code;
        
        /// <summary>
        /// Gets or initializes the message
        /// </summary>
        public string Message { get; init; } = Message;
    }
}
