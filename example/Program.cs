// The game's start: builds the scene, then reads one click a line from standard input and prints
// what is shown after each.
using System;

场景 s = new 场景();
Console.Write(s.画面());
string 行;
while ((行 = Console.ReadLine()) != null)
{
    if (行.Trim() == "") continue;
    Console.WriteLine($"> {行.Trim()} {s.点击(行.Trim())}");
    Console.Write(s.画面());
}
