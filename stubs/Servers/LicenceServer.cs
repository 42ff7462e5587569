// Stand-in for the licence server, the SecuritySystem SOAP service, which can't be had. It answers
// each method the program calls and always refuses: no trial, no active account, a bad serial, no
// serial.
using System.Text.RegularExpressions;

namespace Servers
{
    public static class LicenceServer
    {
        public const int DefaultPort = 8641;

        public static HttpServer Create(int port)
        {
            return new HttpServer(port, Answer);
        }

        private static HttpReply Answer(HttpRequest request)
        {
            Match call = Regex.Match(request.Body ?? "", "<soap:Body>\\s*<(\\w+)");
            switch (call.Success ? call.Groups[1].Value : "")
            {
                case "CanStartTrialPeriod":
                    return HttpReply.Soap("CanStartTrialPeriod", "<CanStartTrialPeriodResult>CannotTry</CanStartTrialPeriodResult><days>0</days>");
                case "CheckActiveStatus":
                    return HttpReply.Soap("CheckActiveStatus", "<CheckActiveStatusResult>false</CheckActiveStatusResult>");
                case "Register":
                    return HttpReply.Soap("Register", "<RegisterResult>BadSerial</RegisterResult>");
                case "ReRegister":
                    return HttpReply.Soap("ReRegister", "<ReRegisterResult>BadSerial</ReRegisterResult>");
                case "GenerateOrRecoverSerial":
                    return HttpReply.Soap("GenerateOrRecoverSerial", "");
                default:
                    return HttpReply.NotFound();
            }
        }
    }
}
