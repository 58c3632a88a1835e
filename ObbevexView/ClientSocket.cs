namespace iObbevex_Programmer
{
    /// <summary>
    /// The program's network client, held by Global.Client. Nothing in the program sends through
    /// it yet, so it has no members.
    /// </summary>
    internal class ClientSocket
    {
    }
}
