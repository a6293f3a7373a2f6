/*
 * Reads XML over HTTP: ReadData fetches cv.Source with WebRequest and loads the response stream
 * into TheDataSet. Save has an empty body, so nothing is written back.
 */
using System;
using System.IO;
using System.Net;

namespace Cymevio.Database.Engine.XMLEngine
{
    class XmlFileHttpClient : XmlFileClient
    {
        /// <summary>
        /// Reads the document at cv.Source into TheDataSet; failures are rethrown unchanged.
        /// </summary>
        public override void ReadData()
        {

            try
            {

                WebRequest WReq = WebRequest.Create(cv.Source);
                if (WReq == null)
                {
                    throw new Exception("Could not create Web request with:"+cv.Source);
                }

                // If the response is not an HttpWebResponse, httpResp is null and
                // GetResponseStream throws. The using block disposes the response once ReadXml
                // finishes.
                using (HttpWebResponse httpResp = WReq.GetResponse() as HttpWebResponse)
                {
                    TheDataSet.ReadXml(httpResp.GetResponseStream());
                }
            }
            catch (Exception)
            {


                throw;
            }

        }
        public override void Save()
        {

        }
    }

   


}
