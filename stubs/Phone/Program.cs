// Stand-in for the phone's start: runs the app on the console phone and reads the user's gestures.
using System;

var phone = new Phone.Phone(Console.Out);
phone.Start();
string gesture;
while ((gesture = Console.ReadLine()) != null)
    phone.Do(gesture);
