namespace Cymevio.Common.Framework.Core
{
    /// <summary>
    /// Receiver of the progress of a long operation, which it may ask to abort.
    /// </summary>
    public interface IProgressCallback
    {
        void Begin(int minimum, int maximum);
        void SetText(string text);
        void StepTo(int step);
        void End();
        bool IsAborting { get; }
    }
}
