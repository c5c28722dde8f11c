namespace Facebook.Unity
{
    /// <summary>
    /// Facebook delegate.
    /// </summary>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    /// <summary>
    /// Init delegate.
    /// </summary>
    public delegate void InitDelegate();

    /// <summary>
    /// Hide unity delegate.
    /// </summary>
    public delegate void HideUnityDelegate(bool isUnityShown);
}
