/*
 * Sends one command to the gateway as a form-encoded POST and sorts the text reply into a
 * CKResponse. The version, login from the settings form and command come first, then the caller's
 * parameters and an optional JSON payload. A proxy from the settings form is used when one is set.
 * Replies are read as "ERROR: " text, an HTML page or JSON. Each outcome is logged, and any error
 * is shown in a modal message box before the response is returned, so Program.myEinstellungenForm
 * and Program.myMainForm must already exist.
 */
using System;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Windows.Forms;

// *************************************************************************************************
//
// Client-Server Kommunikation
//
// Der CKalender-Server wird als Gateway genutzt.
//
// Die Client-Server-Requests laufen immer folgendermaßen ab:
// 
//   1. Auf Client-Seite wird die Verbindung via WebRequest (zum CKalender-Gateway) aufgebaut,
//      dafür wird der ContentType = "application/x-www-form-urlencoded" gesetzt und die
//      Command-bezogenen Parameter werden per Request-Stream geschickt.
// 
//   2. Bei der anschließenden Übernahme der Antwort vom Server erwarten wir einen der folgenden 
//      Typen als String:
// 
//          1: "ERROR: Fehlermeldung"            => wird im Frontend ausgegeben
//          2: "<..." (Fehlerseite vom Server)   => wird im Frontend ausgegeben
//          3: JSON                              => wird übernommen
//
// *************************************************************************************************

namespace CKSync2
{
    internal static class CKRequest
    {
        /// <summary>
        /// Network and read failures are caught and returned as Error text rather than thrown, so
        /// callers should check hasError() or isOK().
        /// </summary>
        public static CKResponse Send(string command, string postParameters = "", dynamic postDataToJSON = null)
        {
            CKResponse response = new CKResponse();
            string postParameterString;

            // An empty command returns at once, without contacting the server, logging anything or
            // showing a message box.
            if (command.Length < 1)
            {
                response.Error = "Ungültiges Datenformat (1)!";
                return response;
            }

            // Login and JData are URL-encoded, so a '&', '=', '+' or '%' in them arrives as typed.
            // The callers' own parameters are appended as they are.
            postParameterString = "CKSync2Version=" + CKInit.CK_SYNC2_VERSION;
            postParameterString += "&Username=" + WebUtility.UrlEncode(Program.myEinstellungenForm.tbNutzername.Text);
            postParameterString += "&Usercode=" +  WebUtility.UrlEncode(Program.myEinstellungenForm.tbPasswort.Text);
            // The command is appended without encoding.
            postParameterString += "&Command=" + command;

            if (postParameters.Length > 0)
            {
                // A leading '&' is added only when missing: "From=1" becomes "&From=1", while
                // "&From=1" stays as it is.
                if (postParameters.StartsWith("&") == false)
                {
                    postParameters = "&" + postParameters;
                }
                postParameterString += postParameters;
            }

            if (postDataToJSON != null)
            {
                // The object is serialized to JSON and then URL-encoded, so its quotes and
                // ampersands cannot split the form body.
                postParameterString += "&JData=" + WebUtility.UrlEncode(JsonSerializer.Serialize(postDataToJSON)); 
            }

            // Nachricht in die Console schreiben (ohne Passwort)
            //
            string passwordText = Program.myEinstellungenForm.tbPasswort.Text;
            // The search uses the encoded password because that is the form in the body. For
            // example, "a&b" appears as "a%26b". With an empty password the string is logged
            // unchanged.
            string logParameterString = passwordText.Length > 0
                ? postParameterString.Replace("&Usercode=" + WebUtility.UrlEncode(passwordText), "&Usercode=***")
                : postParameterString;
            Program.myMainForm.LogDebug("REQUEST: " + logParameterString);

            // CKalender-Gateway-Server verbinden
            //
            string serverResponse = "";
            try
            {
                HttpWebRequest httpWebRequest;
                httpWebRequest = (HttpWebRequest)WebRequest.Create(CKInit.CK_SYNC_GATEWAY_URL);
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.Method = "POST";
                // The 30-second limit covers opening the request stream and waiting for the
                // response.
                httpWebRequest.Timeout = 30 * 1000;

                // Proxy eintragen falls vorhanden
                //
                if (Program.myEinstellungenForm.tbProxyURL.Text.Length > 0)
                {
                    WebProxy wp = new WebProxy();

                    string proxy = Program.myEinstellungenForm.tbProxyURL.Text;

                    if (Program.myEinstellungenForm.tbProxyPort.Text.Length > 0)
                    {
                        proxy += ":" + Program.myEinstellungenForm.tbProxyPort.Text;
                    }
                    wp.Address = new Uri( proxy );
                    // Credentials are attached even when both fields are empty.
                    wp.Credentials = new NetworkCredential(Program.myEinstellungenForm.tbProxyNutzername.Text, Program.myEinstellungenForm.tbProxyPasswort.Text);

                    httpWebRequest.Proxy = wp;
                }

                // Request-Stream schreiben
                //
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    // The whole body must be written and the stream closed before GetResponse is
                    // called below.
                    streamWriter.Write( postParameterString );
                    streamWriter.Flush();
                    streamWriter.Close();
                }

                // Response-Stream lesen
                //
                try
                {
                    // GetResponse throws a WebException for error HTTP status codes, so those also
                    // end up in Error through the inner catch.
                    using (var streamReader = new StreamReader(((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream()))
                    {
                        serverResponse = streamReader.ReadToEnd();
                        if (serverResponse.StartsWith("ERROR: "))
                        {
                            // Drops the 7-character "ERROR: " prefix, so "ERROR: x" becomes "x";
                            // JSON stays empty.
                            response.Error = serverResponse.Substring(7);
                        }
                        else if (serverResponse.StartsWith("<"))
                        {
                            // A body starting with '<' is treated as a server error page, and its
                            // whole text becomes the message.
                            response.JSON = "";
                            response.Error = serverResponse;
                        }
                        else
                        {
                            // Any other body, including an empty one, is taken as JSON. An empty
                            // body leaves both strings empty, so isOK() is false and no message
                            // box appears.
                            response.JSON = serverResponse;
                        }
                    }
                }
                catch (Exception requestEx)
                {
                    response.Error = requestEx.Message;
                }
            }
            catch (Exception connectEx)
            {
                response.Error = connectEx.Message;
            }

            // Antwort in die Console schreiben
            //
            if (response.JSON.Length > 0)
            {
                Program.myMainForm.LogDebug("RESPONSE-JSON: " + response.JSON);
            }
            if (response.Error.Length > 0)
            {
                Program.myMainForm.LogDebug("RESPONSE-ERROR: " + response.Error);
            }
            // The blank line separates this exchange from the next one in the log.
            Program.myMainForm.LogDebug("");


            // *******************************
            // Fehlermeldung mit dem WINDOW ausgeben
            // wenn vorhanden
            //
            if (response.hasError())
            {
                // Only this exact text gets the login hint; any other error is shown word for
                // word.
                if (response.Error == "CKalender-Login fehlgeschlagen!") {
                    MessageBox.Show(
                        "CKalender-Login fehlgeschlagen!" +
                        "\n\n" +
                        "Bitte überprüfen Sie in unter \"Einstellungen\" die Einträge für \"Nutzername\" und \"Passwort\" auf Korrektheit!" +
                        "\n\n" +
                        "(Auch Groß-Kleinschreibung sind dabei relevant!)",
                        "ACHTUNG", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error
                    );
                } else { 
                    MessageBox.Show(
                        response.Error,
                        "ACHTUNG Fehler von CKalender", 
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );
                }
            }
            // The response is returned after the message box has been closed, so callers still see
            // Error.
            return response;
        }
    }
}
