using LitJson;
using System;

namespace DraveLio.IAP
{
    public class IAPResult : IResult
    {
        private int response;
        private string message;

        public static string KEY_CODE = "code";
        public static string KEY_MSG = "msg";

        public IAPResult(int response, String message)
        {
            this.response = response;
            this.message = message;
        }

        public IAPResult(String json)
        {
            try
            {
                response = Convert.ToInt32(JSONParser.getValue(KEY_CODE, json));
                message = JSONParser.getValue(KEY_MSG, json);

                Console.WriteLine("result : code > {0} , msg > {1}", response, message);
            }
            catch (Exception e)
            {
                response = ResultCode.EXCEPTION_OCCURE;
                message = "Exception occured";
                Console.WriteLine(e.ToString());
            }
        }


        public int getResponse()
        {
			return response;
        }

        public String getMessage()
        {
            return message;
        }
		
		public bool isSuccess()
		{
			return (response == ResultCode.OK) ? true : false;
		}

        public string toJSONString()
        {
            JsonWriter jsonWriter;

			jsonWriter = new JsonWriter ();
			jsonWriter.WriteObjectStart ();
			jsonWriter.WritePropertyName ("code");
			jsonWriter.Write (response);
			jsonWriter.WritePropertyName ("msg");
			jsonWriter.Write (message);
			jsonWriter.WriteObjectEnd ();

			return jsonWriter.ToString();
        }

    }
}
