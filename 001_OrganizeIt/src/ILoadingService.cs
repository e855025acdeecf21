namespace OrganizeIt
{
	/// <summary>
	/// Shows and hides a loading indicator with an optional message.
	/// </summary>
    public interface ILoadingService
    {   
        /// <summary>
        /// Callers that pass no message get "Loading".
        /// </summary>
        void Show(string message = "Loading");

        void Hide();
    }    
}
