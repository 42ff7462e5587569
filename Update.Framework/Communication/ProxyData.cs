namespace Update.Framework.Communication
{
    /// <summary>
    /// Proxy server and its credentials; an empty User sends no credentials.
    /// </summary>
    public class ProxyData
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }
}
