namespace BRARERIX.Entity.Users.Customers {
    /// <summary>
    /// Represents system customer names
    /// </summary>
    public static class SystemCustomerNames {
        /// <summary>
        /// Gets a name of search engine customer role (crawler)
        /// </summary>
        public static string SearchEngine                  { get { return "SearchEngine"; } }
        /// <summary>
        /// Gets a name of background task customer role
        /// </summary>
        public static string BackgroundTask { get { return "BackgroundTask"; } }
    }
}
