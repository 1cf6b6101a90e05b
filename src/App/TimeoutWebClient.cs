namespace App
{
    using System;
    using System.CodeDom.Compiler;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Windows.Documents;
    using System.Windows.Threading;
    using System.Xml.Serialization;


    internal sealed class TimeoutWebClient : System.Net.WebClient
    {

        private int timeout;


        public TimeoutWebClient()
        {
            SharedDefaultHolder113.Invoke(this, CodeMapper.GetValue(1364));
        }


        public TimeoutWebClient(int timeout)
        {
            SharedDefaultHolder113.Invoke(this, timeout);
        }


        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        public string Get_Time_By_Url(string url)
        {
            return DownloadString(url);
        }

        protected override System.Net.WebRequest GetWebRequest(System.Uri address)
        {
            System.Net.WebRequest request = Holder702.Invoke(this, address);
            Holder692.Run(request, DefaultHolder094.Invoke(this));
            return request;
        }
    }
}
