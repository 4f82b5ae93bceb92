/*
 * Builds each UI helper on bare GameObjects and sets the fields a scene would set in the
 * inspector, either directly or with Set for private ones. It then advances time with Engine.Frame
 * or Engine.Wait and checks the visible result. Covers Label's choice of text component,
 * localization, typewriter printing, progress and health bars, the interval healer, toggle and
 * page buttons, press scaling, sprite alpha animation, count-up and noise cycling.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// J26 (first half): UI helpers no scene object uses, each built and run as its code expects a caller to.
public class UiHelperTests : Fresh
{
	// What the inspector does for a [SerializeField] private field.
	static void Set(object o, string field, object value) =>
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);

	// A settings object a ToggleButton mirrors and switches.
	class Setting : MonoBehaviour
	{
		public bool Focus = true;
		/// <summary>
		/// Private: ToggleButton reaches it by the name given in its Method field.
		/// </summary>
		void SetFocus(bool b) { Focus = b; }
	}

	[Fact]
	public void Label_prefers_tk2d_text_and_a_text_set_before_Awake_finds_its_component()
	{
		var g = new GameObject("caption");
		var mesh = g.AddComponent<TextMesh>();
		var tk = g.AddComponent<tk2dTextMesh>();
		var label = g.AddComponent<Label>();
		// With both a TextMesh and a tk2dTextMesh present, the text goes only to the tk2d one.
		label.Text = "Hello";
		Assert.Equal(("Hello", ""), (tk.text, mesh.text));

		var hidden = new GameObject("hidden");
		hidden.SetActive(false);
		var ui = hidden.AddComponent<UILabel>();
		// Set while the object is inactive, before Awake, yet the text still reaches the UILabel.
		hidden.AddComponent<Label>().Text = "Later";
		Assert.Equal("Later", ui.text);

		// With no text component at all, a set is dropped.
		var bare = new GameObject("bare").AddComponent<Label>();
		bare.Text = "Lost";
		Assert.Equal(string.Empty, bare.Text);
	}

	[Fact]
	public void LocalizeLabel_shows_the_key_text_in_the_package_font_and_LocalizeLabelStyle_scales_only()
	{
		Application.systemLanguage = SystemLanguage.English;
		var font = new UIFont();
		var bitmap = new tk2dFontData();
		var m = new GameObject("Localize");
		m.SetActive(false);
		// Packages is filled while the object is inactive, so the manager's enable already sees
		// the list.
		m.AddComponent<LocalizeManager>().Packages = new[] { new LanguagePackage { Language = SystemLanguage.English, Font = new FontPackage { Size = 1.5f, NGUIFont = font, BitmapFont = bitmap } } };
		m.SetActive(true);

		var a = new GameObject("AppName");
		var ui = a.AddComponent<UILabel>();
		ui.fontSize = 15;
		// LocalizeLabel replaces the text with the AppName value and switches the font;
		// LocalizeLabelStyle only changes font and scale and keeps the text "kept".
		a.AddComponent<LocalizeLabel>();
		var b = new GameObject("AppName");
		var tk = b.AddComponent<tk2dTextMesh>();
		tk.text = "kept";
		tk.scale = new Vector3(2, 2, 1);
		b.AddComponent<LocalizeLabelStyle>();
		Engine.Frame();
		// Package Size 1.5 scales sizes: fontSize 15 gives 22.5, shown as 22, and scale (2,2,1)
		// becomes (3,3,1.5).
		Assert.Equal(("Escape Room", 22, font), (ui.text, ui.fontSize, ui.font));
		Assert.Equal(("kept", new Vector3(3, 3, 1.5f), bitmap), (tk.text, tk.scale, tk.font));
	}

	[Fact]
	public void Typewriter_auto_starts_on_enable_and_prints_the_localized_text_one_letter_at_a_time()
	{
		var g = new GameObject("writer");
		g.SetActive(false);
		// After a 0.2 s start delay it prints one letter per 0.1 s, so the 11 letters of Escape
		// Room are done by about 1.3 s.
		var w = g.AddComponent<Typewriter>();
		(w.AutoStart, w.AutoStartDelay, w.Delay, w.localize) = (true, 0.2f, 0.1f, "AppName");
		Typewriter done = null;
		w.OnPrintComplete = t => done = t;
		g.SetActive(true);
		var text = g.GetComponent<tk2dTextMesh>();
		Engine.Wait(0.5f);
		Assert.InRange(text.text.Length, 1, 5);
		// The arguments are swapped on purpose: the printed text must be a prefix of the full
		// string.
		Assert.StartsWith(text.text, "Escape Room");
		Engine.Wait(2.5f);
		Assert.Equal("Escape Room", text.text);
		Assert.True(w.IsCompleted);
		Assert.Same(w, done);

		// Switched off mid-print and on again, it prints from the start and completes once.
		var completions = 0;
		w.OnPrintComplete = t => completions++;
		// Each disable and enable restarts the print, including the second at 0.5 s, so only the
		// last run completes.
		w.enabled = false;
		w.enabled = true;
		Engine.Wait(0.5f);
		w.enabled = false;
		w.enabled = true;
		Engine.Wait(3);
		Assert.Equal(("Escape Room", 1), (text.text, completions));
	}

	[Fact]
	public void ExpBar_clamps_the_value_and_fills_at_once_or_tweens_then_calls_back()
	{
		var g = new GameObject("exp");
		var bar = g.AddComponent<ExpBar>();
		bar.Bar = new GameObject("fill").transform;
		// Current 50 of Max 200 fills 0.25 at once.
		bar.Max = 200;
		bar.Current = 50;
		bar.UpdateProgress();
		Assert.Equal(0.25f, bar.Bar.localScale.x);

		// 999 is clamped to Max, so the tween ends at 1 and calls back only when it finishes,
		// within 1.7 s.
		bar.Current = 999;
		bool called = false;
		bar.UpdateProgress(() => called = true);
		Engine.Wait(0.5f);
		Assert.InRange(bar.Bar.localScale.x, 0.4f, 0.85f);
		Assert.False(called);
		Engine.Wait(1.2f);
		Assert.Equal((1f, true), (bar.Bar.localScale.x, called));
	}

	[Fact]
	public void HealthBar_fills_at_start_then_a_new_health_tweens_the_bar_and_counts_the_label_down()
	{
		var g = new GameObject("health");
		g.SetActive(false);
		var hb = g.AddComponent<HealthBar>();
		var fill = new GameObject("fill").transform;
		// The bar starts empty; after the start fill it is full and the label reads 100/100.
		fill.localScale = new Vector3(0, 1, 1);
		var text = new GameObject("text");
		text.AddComponent<UILabel>();
		Set(hb, "Bar", fill);
		Set(hb, "label", text.AddComponent<Label>());
		g.SetActive(true);
		Engine.Wait(11);
		Assert.Equal((1f, "100/100"), (fill.localScale.x, text.GetComponent<UILabel>().text));

		// Health 40 moves the bar to 0.4 within 0.2 s, while the label counts down from 100 more
		// slowly: between 50 and 90 at 0.7 s, and 40 by about 6.7 s.
		hb.Health = 40;
		Engine.Wait(0.2f);
		Assert.Equal(0.4f, fill.localScale.x, 3);
		Engine.Wait(0.5f);
		var shown = int.Parse(text.GetComponent<UILabel>().text.Split('/')[0]);
		Assert.InRange(shown, 50, 90);
		Engine.Wait(6);
		Assert.Equal("40/100", text.GetComponent<UILabel>().text);
	}

	[Fact]
	public void IntervalHealer_heals_the_time_spent_away_and_stops_at_Max()
	{
		// A last heal 150 s ago raises the count from 1 to 3 on the first frame and resets the
		// saved date to about now.
		IntervalHealer.SetIntervalHealDate(DateTime.Now.AddSeconds(-150).ToString());
		IntervalHealer.SetCountUpdated(false);
		int count = 1;
		var h = new GameObject("healer").AddComponent<IntervalHealer>();
		h.GetCount = () => count;
		h.SetCount = c => count = c;
		Engine.Frame();
		Assert.Equal(3, count);
		Assert.True(IntervalHealer.IsCountUpdated());
		Assert.StartsWith("01:5", h.GetTimeRemaining(2));
		var saved = DateTime.Parse(IntervalHealer.GetIntervalHealDate());
		Assert.InRange((DateTime.Now - saved).TotalSeconds, 0, 5);

		// At count 5 healing is disabled and the remaining time shows --:--.
		count = 5;
		Engine.Frame();
		Assert.False(IntervalHealer.IsEnable());
		Assert.Equal("--:--", h.GetTimeRemaining(2));
	}

	[Fact]
	public void ToggleButton_mirrors_its_source_and_sends_its_state_which_a_PageButton_shows_as_focus()
	{
		var target = new GameObject("page");
		var setting = target.AddComponent<Setting>();
		var icon = new GameObject("focus");
		target.AddComponent<PageButton>().FocusIcon = icon;
		var g = new GameObject("toggle");
		// Source, Component and Member name the bool to mirror; Receiver and Method name the call
		// that gets each new state.
		var t = g.AddComponent<ToggleButton>();
		(t.Source, t.Component, t.Member, t.Receiver, t.Method, t.Sound) = (target, "Setting", "Focus", target, "SetFocus", "None");
		Engine.Frame();
		Assert.True(t.Checked);

		// Each click flips Checked and calls SetFocus with it; the PageButton shows its FocusIcon
		// only while Focus is true.
		t.OnClick(g);
		Assert.Equal((false, false, false), (t.Checked, setting.Focus, icon.activeSelf));
		t.OnClick(g);
		Assert.Equal((true, true, true), (t.Checked, setting.Focus, icon.activeSelf));
	}

	[Fact]
	public void A_pressed_button_hidden_before_its_release_gets_its_collider_back_when_shown_again()
	{
		// Pressing grows the collider by 10 in x and y, from 100×50 to 110×60.
		var style = new ButtonStyle { EnableScale = true, NormalScale = Vector3.one, PressedScale = new Vector3(0.9f, 0.9f, 1) };
		style.NormalScaleTween = style.PressedScaleTween = new ButtonStyle.ButtonScaleTween();
		var g = new GameObject("button");
		var b = g.AddComponent<Button>();
		var box = g.GetComponent<BoxCollider>();
		box.size = new Vector3(100, 50, 1);
		b.Style = style;
		b.OnPressed();
		Assert.Equal(new Vector3(110, 60, 1), box.size);
		// The release arrives while hidden; after showing, a fresh press and release must end at
		// the original size and scale.
		g.SetActive(false);
		b.OnRelease();
		g.SetActive(true);
		b.OnPressed();
		b.OnRelease();
		Assert.Equal((new Vector3(100, 50, 1), Vector3.one), (box.size, g.transform.localScale));
	}

	[Fact]
	public void exSpriteColorAnimation_sets_the_animated_alpha_only_while_its_animation_plays()
	{
		var g = new GameObject("ghost");
		var sprite = g.AddComponent<tk2dSprite>();
		sprite.color = new Color(1, 0, 0, 1);
		var c = g.AddComponent<exSpriteColorAnimation>();
		c.AlphaOnly = true;
		var anim = g.GetComponent<Animation>();
		// With a 0.5 s clip, only Value's alpha is copied while it plays and the red is kept;
		// after the clip ends Value is ignored and alpha stays 0.5.
		anim.clip = new AnimationClip { length = 0.5f };
		anim.Play();
		// The stand-in samples no curves: the test sets Value as the clip's curve would.
		foreach (var a in new[] { 0.75f, 0.5f })
		{
			c.Value = new Color(1, 1, 1, a);
			Engine.Frame();
			Assert.Equal(new Color(1, 0, 0, a), sprite.color);
		}
		Engine.Wait(0.5f);
		c.Value = new Color(1, 1, 1, 0);
		Engine.Frame();
		Assert.Equal(0.5f, sprite.color.a);
	}

	[Fact]
	public void exSpriteFontCountup_counts_the_shown_number_up_from_its_text()
	{
		var g = new GameObject("score");
		var count = g.AddComponent<exSpriteFontCountup>();
		var text = g.GetComponent<tk2dTextMesh>();
		text.text = "3";
		// Counts from the shown 3 up to 9 within 0.75 s, passing values between 4 and 8 at 0.25 s.
		count.Countup(9);
		Engine.Wait(0.25f);
		Assert.InRange(int.Parse(text.text), 4, 8);
		Engine.Wait(0.5f);
		Assert.Equal("9", text.text);
	}

	[Fact]
	public void NoieEffect_shows_one_noise_at_a_time_and_wraps_to_the_first()
	{
		var n = new GameObject("noise").AddComponent<NoieEffect>();
		n.Noizes = Enumerable.Range(0, 3).Select(i => new GameObject("n" + i)).ToArray();
		// Every 0.5 s the next object is shown alone: the second at 0.6 s, and by 1.67 s the index
		// has wrapped to the first.
		n.SpaceTime = 0.5f;
		Engine.Wait(0.6f);
		Assert.Equal(new[] { false, true, false }, n.Noizes.Select(o => o.activeSelf));
		Engine.Wait(1.07f);
		Assert.Equal(new[] { true, false, false }, n.Noizes.Select(o => o.activeSelf));
	}
}
