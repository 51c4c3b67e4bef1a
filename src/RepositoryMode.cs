/// <summary>
/// Two-state switch: Disabled is zero and Enabled is one.
/// </summary>
internal enum RepositoryMode
{
    Disabled = 0,
    Enabled = 1
}
