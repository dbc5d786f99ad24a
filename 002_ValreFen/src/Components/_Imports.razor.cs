namespace ValreFen.Components; 

/// <summary>
/// Placeholder that holds no logic. It exists only for the imports file.
/// </summary>
public class _Imports {
    protected void Execute() {
        
    }
}
