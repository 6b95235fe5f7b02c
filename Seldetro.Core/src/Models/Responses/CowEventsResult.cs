/*
 * Converts the raw JSON event objects from a cow events response into typed event models.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Events;
using MvvmCross;
using Newtonsoft.Json.Linq;

namespace Seldetro.Core.Models.Responses
{
    public class CowEventsResult
    {
        public IEnumerable<JObject> Result { get; set; }

        /// <summary>
        /// Always returns a list and never null. A null Result gives an empty list. Each object is
        /// converted on a thread-pool task in input order, and null conversions are dropped. If any
        /// conversion throws, the exception is logged and the list is returned with only the events
        /// added before the failure.
        /// </summary>
        public async Task<List<BaseEventModel>> GetEventsAsync()
        {
            List<BaseEventModel> temp = new List<BaseEventModel>();
            try
            {
                if (Result != null)
                {
                    await Task.Run(() => {
                                              foreach (JObject eventModel in Result)
                                              {
                                                  var maybeEvent = EventsHelper.ConvertToEventModel(eventModel);
                                                  if(maybeEvent != null)
                                                        temp.Add(maybeEvent);
                                              }
                    });
                }
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
            }

            return temp;
        }
    }
}
