/*
 * Serializable class with no members beyond an empty public constructor.
 */
using Cymevio.Common.Data;
using System;


namespace Cymevio.Business.Logic.Message.Data
{
    [Serializable]
    public class SmsConfig
    {
        public SmsConfig()
        {
        }
    }
}
