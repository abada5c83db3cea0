/*
 * Shared enumerations. Buttons and MenuState name menu actions and screens, and Device names the
 * screen types that Platform reports and IPadTransform keys its layouts by. The rest cover fish,
 * items and selector categories.
 */
using UnityEngine;

/// <summary>
/// Values are numbered in declaration order, and Unity stores enum fields by number, so inserting
/// or reordering entries changes what saved scenes and prefabs point to.
/// </summary>
public enum Buttons
{
	Inventory,
	Credits,
	MainPanel,
	KategoriaKamienie,
	KategoriaWraki,
	KategoriaRosliny,
	KategoriaRybie,
	KategoriaDriftwood,
	KategoriaZegary,
	KategoriaBackdrops,
	ThemesSelector,
	IAPMenu,
	Food,
	SelectTheme,
	BuyIAP,
	MoreGames,
	Options,
	Help,
	OnlineHelp,
	Forum,
	SendEmail,
	OptionClock,
	OptionSound,
	OptionCamera,
	ChangeName,
	MoveItem,
	MakePhoto,
	DemoBuyGame,
	DemoLater,
	DemoTrailer
};

public enum Device
{
	/// <summary>
	/// Platform.Update never assigns none, and IPadTransform stores no layout for it.
	/// </summary>
	none,
	iPhonePortrait,
	iPhoneLandscape,
	iPadPortrait,
	iPadLandscape
}

public enum MenuState
{
	None,
	Panel,
	Inventory,
	Credits,
	ThemeSelector,
	IAP,
	Options,
	Help,
	Loading,
	Standby,
	IAPWait,
	PhotoShoot,
	DemoPage
}


public enum aiStateID
{
	plywa_normalnie,
	rozglada_sie,
	plynie_do_jedzenia,
	patrzy_na_jedzenie,
	zjada_pokarm,
	plynie_do_palca,
	patrzy_na_palec,
	zdenerwowana,
	bezpieczne_miejsce,
	ucieka,
	ukryta
}

public enum eFishColour
{
	Orange,
	Blue,
	Citron
}

public enum eFishMood
{
	/// <summary>
	/// Normal is pinned to 0, so it is the value of any unset field of this type.
	/// </summary>
	Normal = 0,
	Agressive,
	Depressed
}

public enum eKategorieSelectora
{
	/// <summary>
	/// The order differs from the Kategoria entries of Buttons, so the two enums cannot be
	/// converted by casting number to number.
	/// </summary>
	Rybie,
	Kamienie,
	Rosliny,
	Driftwood,
	Backdrop,
	Zegary,
	Wraki
}

public enum eTypPrzedmiotu
{
	/// <summary>
	/// As the first entry, it is the value a new field of this type starts with.
	/// </summary>
	WYBIERZMNIE,
	Akwarium,
	Jedzenie,
	Ryba,
	Kamien,
	Piasek,
	Tlo,
	Roslina,
	Ornament,
	Zegar,
	Babelki,
	Driftwood,
	Themes,
}

public enum transitionEvent
{
	timer_w_stanie,			// obsługa timera w aktualnym stanie
	
	wpadlo_jedzenie, 		// do wszystkich ryb gdy jedzenie zostanie rzucone do akwarium
	jedzenie_w_zasiegu,		// do wszystkich ryb gdy jedzenie dostatecznie sie do nich zbliży
	rozmyslila_sie_od_jedzenia,	// do konkretnej ryby gdy straci zainteresowanie rybim pokarmem
	zjada,					// gdy ryba rozpoczyna zerowanie
	zjedzony,				// gdy ryba zakończy zrywanie płatków
	nowy_cel,				// gdy ryba znajdzie nowy cel w zasięgu swojego wzroku, ale nie jedzenie
	brak_jedzenia, 			// gdy złapany ociera się o szybę i nie widzi jedzenia
	
	palec_dotyka,			// gdy użytkownik dotyka szybę palcem
	palec_koniec,			// gdy użytkownik cofa palec ze szybki, koniec pukania
	palec_blisko,			// gdy palec zostanie się dostatecznie zbliży do ryb
	palec_daleko,			// gdy palec zostanie się na tyle oddali od ryb, że już widzą one jego odbicie

	pukanie_w_szybke,		// do wszystkich ryb przy podstukiwaniu w szybke
	nowy_przedmiot,			// wiadomość do ryb gdy użytkownik wprowadza zmiany do akwarium
	natarczywe_pukanie,
	ukryla_sie
}
