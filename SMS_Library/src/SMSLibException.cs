using System;

namespace SMS_Library 
{ 
  class SMSLibException : ApplicationException 
  { 
    public SMSLibException() : base() 
    { } 
    public SMSLibException(string s) : base(s) 
    { } 
  } 
  class InvalidPinException : SMSLibException 
  { 
    public InvalidPinException() : base() 
    { } 
  } 
}
