namespace App
{
    public sealed class SummaryViewModel : ObservableObject
    {
        public string Status
        {
            get
            {
                if (AppSettings.UserName != StringConstants.GetString(2376))
                {
                    return "Registered to " + AppSettings.UserName;
                }
                return "Unregistered: " + (AppSettings.daysFree - AppSettings.DaysSinceInstall) + " trial days left";
            }
        }
    }
}
