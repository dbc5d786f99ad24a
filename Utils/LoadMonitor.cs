namespace ValreFen.Utils;

/// <summary>
/// Zählt laufende Ladevorgänge einer Komponente. Begin() öffnet einen Bereich, Dispose schliesst
/// ihn; Bereiche dürfen verschachtelt sein. Die Komponente wird nur neu gezeichnet, wenn der erste
/// Bereich beginnt oder der letzte endet.
/// </summary>
public class LoadMonitor
{
    private readonly Action? _onChanged;
    private int _count;

    public LoadMonitor(Action? onChanged = null)
    {
        _onChanged = onChanged;
    }

    public bool IsLoading => Volatile.Read(ref _count) > 0;

    public static implicit operator bool(LoadMonitor monitor) => monitor?.IsLoading == true;

    public IDisposable Begin()
    {
        if (Interlocked.Increment(ref _count) == 1)
            _onChanged?.Invoke();
        return new Scope(this);
    }

    private void End()
    {
        if (Interlocked.Decrement(ref _count) == 0)
            _onChanged?.Invoke();
    }

    private sealed class Scope : IDisposable
    {
        private LoadMonitor? _owner;

        public Scope(LoadMonitor owner) => _owner = owner;

        // A second Dispose of the same scope does nothing, so the count never drops twice.
        public void Dispose() => Interlocked.Exchange(ref _owner, null)?.End();
    }
}
