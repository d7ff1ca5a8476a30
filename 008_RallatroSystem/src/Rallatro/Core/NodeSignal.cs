namespace Rallatro.Core
{
    /// <summary>
    /// Представляет сигнал на объекте учета.
    /// </summary>
    public class NodeSignal : ServerUniqueObject
    {
        /// <summary>
        /// Получает название.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Получает или задает объект учета.
        /// </summary>
        public Node Node { get; private set; }

        /// <summary>
        /// Получает текущее состояние.
        /// </summary>
        public NodeSignalingState CurrentState { get; private set; }

        /// <summary>
        /// node must not be null: it is dereferenced for the base constructor before anything in
        /// this body runs.
        /// </summary>
        internal NodeSignal(int id, string title, NodeSignalingState currentState, Node node)
            : base(id, node.Server)
        {
            // Title, node and state are fixed after construction.
            Title = title;
            Node = node;
            CurrentState = currentState;
        }

        /// <summary>
        /// Возвращает значение, показывающее, отличается ли данный элемент от соответствующего
        /// существующего объекта на сервере.
        /// </summary>
        public bool IsModified { get; private set; }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
