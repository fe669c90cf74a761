using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DropdownTests
{
    [Fact]
    public void ButtonReportsBothSelectionsOrAsksForOne()
    {
        Engine.Reset();
        var obj = new GameObject("DropdownSample");
        var sample = obj.AddComponent<DropdownSample>();
        var text = obj.AddComponent<TextMeshProUGUI>();
        var plain = new GameObject("Dropdown1").AddComponent<TMP_Dropdown>();
        var placeholder = new GameObject("Dropdown2").AddComponent<TMP_Dropdown>();
        placeholder.value = -1;
        foreach (var (field, value) in new (string, object)[] { ("text", text), ("dropdownWithoutPlaceholder", plain), ("dropdownWithPlaceholder", placeholder) })
        {
            typeof(DropdownSample).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sample, value);
        }

        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);

        plain.value = 1;
        placeholder.value = 2;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n1 - 2", text.text);
    }
}
