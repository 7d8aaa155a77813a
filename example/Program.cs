using System;

var host = new Host();
Console.WriteLine(host.Screen());
string line;
while((line = Console.ReadLine()) != null && host.Execute(line)) {
	Console.WriteLine(host.Screen());
}
