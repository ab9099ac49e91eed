/*
 * Registers, in one call, the named selection lists that character skin, hair style, facial hair
 * and hair colour are drawn from. fillSkinHair looks up RandomSelection on the object named
 * ScriptObject, then for each list calls CreateRandomList with a name, a category (SkinColors,
 * HairTypes or HairColors) and an empty third argument, and adds entries with CreateRandomElement,
 * each a string and an integer. General lists come first; the per-type lists after them, named
 * Type_HairType and Type_HairColor, often hold one entry whose text is exactly the name of a
 * general list above, such as MaleStyles or NormalColors. The class keeps no state of its own.
 */
using UnityEngine;

/// <summary>
/// Holds no fields, so separate instances behave the same; all results live in the RandomSelection
/// component.
/// </summary>
public class RandomSkinHair{


    /// <summary>
    /// Returns nothing; its whole effect is the sequence of CreateRandomList and
    /// CreateRandomElement calls on the shared RandomSelection.
    /// </summary>
    public void fillSkinHair(){
        // GameObject.Find returns null when no active object named ScriptObject exists, and
        // calling GetComponent on that null throws, so the object must be in the scene and active
        // before this runs. If it exists but has no RandomSelection, randomSelection is null and
        // the first CreateRandomList call fails instead.
        var randomSelection = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();

   //NORMAL

        var normalSkinColor = randomSelection.CreateRandomList("SkinColor","SkinColors","");
        // Entry numbers here add up to 100: WhiteSkin has 28 and each of the six others has 12, so
        // 28 + 6 × 12 = 100, and WhiteSkin's number is more than twice any other's.
        randomSelection.CreateRandomElement(normalSkinColor,"WhiteSkin",28);
        randomSelection.CreateRandomElement(normalSkinColor,"PinkSkin",12);
        randomSelection.CreateRandomElement(normalSkinColor,"PaleSkin",12);
        randomSelection.CreateRandomElement(normalSkinColor,"MixedSkin",12);
        randomSelection.CreateRandomElement(normalSkinColor,"GoldSkin",12);
        randomSelection.CreateRandomElement(normalSkinColor,"LightBlackSkin",12);
        randomSelection.CreateRandomElement(normalSkinColor,"BlackSkin",12);


        // The same entry string may sit in several lists, as BlackSkin does here and in SkinColor;
        // each CreateRandomElement call adds to the one list it is given.
        var vampireSkinColor = randomSelection.CreateRandomList("VampireSkinColor","SkinColors","");
        randomSelection.CreateRandomElement(vampireSkinColor,"SuperPaleSkin",12);
        randomSelection.CreateRandomElement(vampireSkinColor,"BlackSkin",12);

        // Repeats the first four SkinColor entries with the same numbers, 28, 12, 12 and 12 for a
        // total of 64, and leaves out GoldSkin, LightBlackSkin and BlackSkin.
        var shapeShifterSkinColor = randomSelection.CreateRandomList("ShapeShifterSkinColor","SkinColors","");
        randomSelection.CreateRandomElement(shapeShifterSkinColor,"WhiteSkin",28);
        randomSelection.CreateRandomElement(shapeShifterSkinColor,"PinkSkin",12);
        randomSelection.CreateRandomElement(shapeShifterSkinColor,"PaleSkin",12);
        randomSelection.CreateRandomElement(shapeShifterSkinColor,"MixedSkin",12);

        // Two entries with equal numbers, so the list holds an even split between ZombieSkin1 and
        // ZombieSkin2.
        var zombieSkinColor = randomSelection.CreateRandomList("ZombieSkinColor","SkinColors","");
        randomSelection.CreateRandomElement(zombieSkinColor,"ZombieSkin1",12);
        randomSelection.CreateRandomElement(zombieSkinColor,"ZombieSkin2",12);


        // Scientist_HairType further down names this list by its exact text, BaldingStyles, as its
        // only entry.
        var baldingStyles = randomSelection.CreateRandomList("BaldingStyles","HairTypes","");
        randomSelection.CreateRandomElement(baldingStyles,"Bald",3);
        randomSelection.CreateRandomElement(baldingStyles,"Balding",3);
        randomSelection.CreateRandomElement(baldingStyles,"Sidewinder",3);

        // Both entries also appear in PunkStyles, LongStyles, FemaleStyles and
        // CantShowUnderHeadPiece; each of those lists gets its own copy through its own call.
        var bangsStyles = randomSelection.CreateRandomList("BangsStyles", "HairTypes","");
        randomSelection.CreateRandomElement(bangsStyles,"BangsMedium", 3);
        randomSelection.CreateRandomElement(bangsStyles,"BangsLong", 3);


        // Guard_HairType, Guard2_HairType and Musician_HairType each hold an entry with the text
        // PunkStyles, matching this list's name.
        var punkStyles = randomSelection.CreateRandomList("PunkStyles", "HairTypes","");
        randomSelection.CreateRandomElement(punkStyles,"Bald", 3);
        randomSelection.CreateRandomElement(punkStyles,"Mohawk", 3);
        randomSelection.CreateRandomElement(punkStyles,"Spiky", 3);
        randomSelection.CreateRandomElement(punkStyles,"SpikyShort", 3);
        randomSelection.CreateRandomElement(punkStyles,"BangsLong", 3);
        randomSelection.CreateRandomElement(punkStyles,"BangsMedium", 3);
        randomSelection.CreateRandomElement(punkStyles,"Leia", 3);



        // All four entries are also in MaleStyles, and Bartender_HairType below repeats them
        // inline plus Normal and NormalHigh instead of naming this list.
        var stylishStyles = randomSelection.CreateRandomList("StylishStyles", "HairTypes","");
        randomSelection.CreateRandomElement(stylishStyles,"Suave", 3);
        randomSelection.CreateRandomElement(stylishStyles,"Pompadour", 3);
        randomSelection.CreateRandomElement(stylishStyles,"Spiky", 3);
        randomSelection.CreateRandomElement(stylishStyles,"SpikyShort",3);






        // Soldier_HairType names this list and ShortFemaleStyles as its two entries, each with 3,
        // so the two lists get equal numbers there.
        var shortStyles = randomSelection.CreateRandomList("ShortStyles", "HairTypes","");
        randomSelection.CreateRandomElement(shortStyles,"Military", 3);
        randomSelection.CreateRandomElement(shortStyles,"Normal", 3);
        randomSelection.CreateRandomElement(shortStyles,"NormalHigh", 3);
        randomSelection.CreateRandomElement(shortStyles,"SpikyShort", 3);

        var shortFemaleStyles = randomSelection.CreateRandomList("ShortFemaleStyles", "HairTypes","");
        randomSelection.CreateRandomElement(shortFemaleStyles,"Leia", 3);
        randomSelection.CreateRandomElement(shortFemaleStyles,"Ponytail", 3);

        // Holds the same six entries, in the same order, as the first six of FemaleStyles.
        var longStyles = randomSelection.CreateRandomList("LongStyles", "HairTypes","");
        randomSelection.CreateRandomElement(longStyles,"BangsLong", 3);
        randomSelection.CreateRandomElement(longStyles,"BangsMedium", 3);
        randomSelection.CreateRandomElement(longStyles,"FlatLong", 3);
        randomSelection.CreateRandomElement(longStyles,"MessyLong", 3);
        randomSelection.CreateRandomElement(longStyles,"Wave", 3);
        randomSelection.CreateRandomElement(longStyles,"PuffyLong", 3);

        // Eleven entries, none of them ordinary hair styles; most of these strings reappear as the
        // single entry of a per-type list below, such as AssassinMask, ButlerBotHead or
        // RobotPlayerHead.
        var notHairStyles = randomSelection.CreateRandomList("NotHairStyles", "HairTypes","");
        randomSelection.CreateRandomElement(notHairStyles,"SlavemasterMask", 3);
        randomSelection.CreateRandomElement(notHairStyles,"AssassinMask", 3);
        randomSelection.CreateRandomElement(notHairStyles,"Hoodie", 3);
        randomSelection.CreateRandomElement(notHairStyles,"GorillaHead", 3);
        randomSelection.CreateRandomElement(notHairStyles,"RobotHead", 3);
        randomSelection.CreateRandomElement(notHairStyles,"HologramHead", 3);
        randomSelection.CreateRandomElement(notHairStyles,"WerewolfHead", 3);
        randomSelection.CreateRandomElement(notHairStyles,"ButlerBotHead", 3);
        randomSelection.CreateRandomElement(notHairStyles,"CopBotHead", 3);
        randomSelection.CreateRandomElement(notHairStyles,"AlienHead", 3);
        randomSelection.CreateRandomElement(notHairStyles,"RobotPlayerHead", 3);

        // Contains the fourteen MaleStyles entries in the same order plus Hoodie, fifteen in all;
        // a style added to MaleStyles is not added here unless it is also written out in this
        // list.
        var canHaveFacialHairStyles = randomSelection.CreateRandomList("CanHaveFacialHairStyles", "HairTypes","");
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Military", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Normal", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"NormalHigh", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Suave", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Pompadour", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Spiky", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"SpikyShort", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Mohawk", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Bald", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Balding", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Sidewinder", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Curtains", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Afro", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"PuffyShort", 3);
        randomSelection.CreateRandomElement(canHaveFacialHairStyles,"Hoodie", 3);


        // The most widely named general list: many per-type lists below hold an entry with the
        // text MaleStyles, either alone or beside FemaleStyles.
        var maleStyles = randomSelection.CreateRandomList("MaleStyles", "HairTypes","");
        randomSelection.CreateRandomElement(maleStyles,"Military", 3);
        randomSelection.CreateRandomElement(maleStyles,"Normal", 3);
        randomSelection.CreateRandomElement(maleStyles,"NormalHigh", 3);
        randomSelection.CreateRandomElement(maleStyles,"Suave", 3);
        randomSelection.CreateRandomElement(maleStyles,"Pompadour", 3);
        randomSelection.CreateRandomElement(maleStyles,"Spiky", 3);
        randomSelection.CreateRandomElement(maleStyles,"SpikyShort", 3);
        randomSelection.CreateRandomElement(maleStyles,"Mohawk", 3);
        randomSelection.CreateRandomElement(maleStyles,"Bald", 3);
        randomSelection.CreateRandomElement(maleStyles,"Balding", 3);
        randomSelection.CreateRandomElement(maleStyles,"Sidewinder", 3);
        randomSelection.CreateRandomElement(maleStyles,"Curtains", 3);
        randomSelection.CreateRandomElement(maleStyles,"Afro", 3);
        randomSelection.CreateRandomElement(maleStyles,"PuffyShort", 3);


        // Nine entries; the same nine open CantShowUnderHeadPiece, which then adds six more.
        var femaleStyles = randomSelection.CreateRandomList("FemaleStyles", "HairTypes","");
        randomSelection.CreateRandomElement(femaleStyles,"BangsLong", 3);
        randomSelection.CreateRandomElement(femaleStyles,"BangsMedium", 3);
        randomSelection.CreateRandomElement(femaleStyles,"FlatLong", 3);
        randomSelection.CreateRandomElement(femaleStyles,"MessyLong", 3);
        randomSelection.CreateRandomElement(femaleStyles,"Wave", 3);
        randomSelection.CreateRandomElement(femaleStyles,"PuffyLong", 3);
        randomSelection.CreateRandomElement(femaleStyles,"Leia", 3);
        randomSelection.CreateRandomElement(femaleStyles,"Ponytail", 3);
        randomSelection.CreateRandomElement(femaleStyles,"Cutoff", 3);

        // Fifteen entries: the nine FemaleStyles entries followed by Afro, PuffyShort, Mohawk,
        // Spiky, SpikyShort and Pompadour.
        var cantShowUnderHeadPiece = randomSelection.CreateRandomList("CantShowUnderHeadPiece", "HairTypes","");
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"BangsLong", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"BangsMedium", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"FlatLong", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"MessyLong", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"Wave", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"PuffyLong", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"Leia", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"Ponytail", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"Cutoff", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"Afro", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"PuffyShort", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"Mohawk", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"Spiky", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"SpikyShort", 3);
        randomSelection.CreateRandomElement(cantShowUnderHeadPiece,"Pompadour", 3);

        // Numbers total 21 + 4 + 2 + 4 + 4 = 35, so None carries 21 of the 35 and MustacheCircus,
        // at 2, has the smallest share.
        var facialHairStyles = randomSelection.CreateRandomList("FacialHairStyles", "HairTypes","");
        randomSelection.CreateRandomElement(facialHairStyles,"None", 21);
        randomSelection.CreateRandomElement(facialHairStyles,"Mustache", 4);
        randomSelection.CreateRandomElement(facialHairStyles,"MustacheCircus", 2);

        randomSelection.CreateRandomElement(facialHairStyles,"MustacheRedneck", 4);
        randomSelection.CreateRandomElement(facialHairStyles,"Beard", 4);


        // Named by most per-type colour lists below through an entry with the text NormalColors.
        var normalColors = randomSelection.CreateRandomList("NormalColors", "HairColors","");
        randomSelection.CreateRandomElement(normalColors,"Brown", 3);
        randomSelection.CreateRandomElement(normalColors,"Black", 3);
        randomSelection.CreateRandomElement(normalColors,"Blonde", 3);
        randomSelection.CreateRandomElement(normalColors,"Orange", 3);
        randomSelection.CreateRandomElement(normalColors,"Grey", 3);

        // The NormalColors entries without Grey; Athlete_HairColor below writes these same four
        // colours out inline rather than naming this list.
        var normalColorsNoGrey = randomSelection.CreateRandomList("NormalColorsNoGrey", "HairColors","");
        randomSelection.CreateRandomElement(normalColorsNoGrey,"Brown", 3);
        randomSelection.CreateRandomElement(normalColorsNoGrey,"Black", 3);
        randomSelection.CreateRandomElement(normalColorsNoGrey,"Blonde", 3);
        randomSelection.CreateRandomElement(normalColorsNoGrey,"Orange", 3);

        // Named by Guard_HairColor, Guard2_HairColor and Musician_HairColor.
        var wildColors = randomSelection.CreateRandomList("WildColors", "HairColors","");
        randomSelection.CreateRandomElement(wildColors,"Red", 3);
        randomSelection.CreateRandomElement(wildColors,"Green", 3);
        randomSelection.CreateRandomElement(wildColors,"Purple", 3);
        randomSelection.CreateRandomElement(wildColors,"Pink", 3);
        randomSelection.CreateRandomElement(wildColors,"Blue", 3);

        // From here on, lists come in pairs named Type_HairType and Type_HairColor. Only the
        // string passed to CreateRandomList names a list; the local variable names, such as
        // alienEyeColor for the Alien_HairColor list, are not passed on and can differ freely.
        var alienHairType = randomSelection.CreateRandomList("Alien_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(alienHairType,"AlienHead", 3);

        var alienEyeColor = randomSelection.CreateRandomList("Alien_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(alienEyeColor,"White", 3);


        // A single entry means the list can only ever yield AssassinMask, whatever its number.
        var assassinHairType = randomSelection.CreateRandomList("Assassin_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(assassinHairType,"AssassinMask", 3);

        // Ten entries written out inline: MaleStyles without Bald, Balding, Sidewinder and
        // Curtains, so later changes to MaleStyles do not reach this list.
        var athleteHairType = randomSelection.CreateRandomList("Athlete_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(athleteHairType,"Military", 3);
        randomSelection.CreateRandomElement(athleteHairType,"Normal", 3);
        randomSelection.CreateRandomElement(athleteHairType,"NormalHigh", 3);
        randomSelection.CreateRandomElement(athleteHairType,"Suave", 3);
        randomSelection.CreateRandomElement(athleteHairType,"Pompadour", 3);
        randomSelection.CreateRandomElement(athleteHairType,"Spiky", 3);
        randomSelection.CreateRandomElement(athleteHairType,"SpikyShort", 3);
        randomSelection.CreateRandomElement(athleteHairType,"Mohawk", 3);
        randomSelection.CreateRandomElement(athleteHairType,"Afro", 3);
        randomSelection.CreateRandomElement(athleteHairType,"PuffyShort", 3);

        var athleteHairColor = randomSelection.CreateRandomList("Athlete_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(athleteHairColor,"Brown", 3);
        randomSelection.CreateRandomElement(athleteHairColor,"Black", 3);
        randomSelection.CreateRandomElement(athleteHairColor,"Blonde", 3);
        randomSelection.CreateRandomElement(athleteHairColor,"Orange", 3);

        // The four StylishStyles entries plus Normal and NormalHigh, all at 3, for a total of 18.
        var bartenderHairType = randomSelection.CreateRandomList("Bartender_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(bartenderHairType,"Suave", 3);
        randomSelection.CreateRandomElement(bartenderHairType,"Pompadour", 3);
        randomSelection.CreateRandomElement(bartenderHairType,"Spiky", 3);
        randomSelection.CreateRandomElement(bartenderHairType,"SpikyShort", 3);
        randomSelection.CreateRandomElement(bartenderHairType,"Normal", 3);
        randomSelection.CreateRandomElement(bartenderHairType,"NormalHigh", 3);

        // Pairs the mask above with the single colour White; lists are not required to be created
        // next to their partner.
        var assassinHairColor = randomSelection.CreateRandomList("Assassin_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(assassinHairColor,"White", 3);

        var bartenderHairColor = randomSelection.CreateRandomList("Bartender_HairColor", "HairColors","");
         // The entry text NormalColors is the name of the list built earlier, not a colour itself;
         // with one entry its number 3 is the whole list total.
         randomSelection.CreateRandomElement(bartenderHairColor,"NormalColors", 3);

        var bouncerHairType = randomSelection.CreateRandomList("Bouncer_HairType", "HairTypes","");
        // Names MaleStyles only, unlike most types below, which name MaleStyles and FemaleStyles
        // together.
        randomSelection.CreateRandomElement(bouncerHairType,"MaleStyles", 3);

        var bouncerHairColor = randomSelection.CreateRandomList("Bouncer_HairColor", "HairColors","");
         randomSelection.CreateRandomElement(bouncerHairColor,"NormalColors", 3);

        var businessmanHairType = randomSelection.CreateRandomList("Businessman_HairType", "HairTypes","");
        // Another single-entry list whose text is a general list's name; a typo in such a string
        // would not match the list built above.
        randomSelection.CreateRandomElement(businessmanHairType,"MaleStyles", 3);

        var businessmanHairColor = randomSelection.CreateRandomList("Businessman_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(businessmanHairColor,"NormalColors", 3);


        // Built from the ButlerBotHead entry also found in NotHairStyles.
        var butlerBotHairType = randomSelection.CreateRandomList("ButlerBot_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(butlerBotHairType,"ButlerBotHead", 3);

        var customHairColor = randomSelection.CreateRandomList("Custom_HairColor", "HairColors","");
        // Same single NormalColors entry as the other standard colour lists, each made by its own
        // call.
        randomSelection.CreateRandomElement(customHairColor,"NormalColors", 3);

        // MaleStyles and FemaleStyles both carry 3, so each takes half of this list's total of 6.
        var customHairType = randomSelection.CreateRandomList("Custom_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(customHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(customHairType,"FemaleStyles", 3);

        // Fourteen entries: HoboBeard at 6 and thirteen others at 3, so 6 + 13 × 3 = 45 and
        // HoboBeard carries twice the number of any other entry. It mixes short styles with
        // FlatLong, MessyLong and Ponytail.
        var cannibalHairType = randomSelection.CreateRandomList("Cannibal_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(cannibalHairType,"HoboBeard", 6);
        randomSelection.CreateRandomElement(cannibalHairType,"Military", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"Normal", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"NormalHigh", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"Spiky", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"SpikyShort", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"Mohawk", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"Balding", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"Bald", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"Sidewinder", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"Curtains", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"FlatLong", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"MessyLong", 3);
        randomSelection.CreateRandomElement(cannibalHairType,"Ponytail", 3);

        var cannibalHairColor = randomSelection.CreateRandomList("Cannibal_HairColor", "HairColors","");
        // Cannibal_HairColor uses the general colour list even though Cannibal_HairType is written
        // out inline.
        randomSelection.CreateRandomElement(cannibalHairColor,"NormalColors", 3);

        // Eight entries written inline; OfficeDrone_HairType below lists the same eight, but as a
        // separate list, so editing one leaves the other unchanged.
        var clerkHairType = randomSelection.CreateRandomList("Clerk_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(clerkHairType,"Military", 3);
        randomSelection.CreateRandomElement(clerkHairType,"Normal", 3);
        randomSelection.CreateRandomElement(clerkHairType,"NormalHigh", 3);
        randomSelection.CreateRandomElement(clerkHairType,"Spiky", 3);
        randomSelection.CreateRandomElement(clerkHairType,"SpikyShort", 3);
        randomSelection.CreateRandomElement(clerkHairType,"Balding", 3);
        randomSelection.CreateRandomElement(clerkHairType,"Sidewinder", 3);
        randomSelection.CreateRandomElement(clerkHairType,"Curtains", 3);

        var clerkHairColor = randomSelection.CreateRandomList("Clerk_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(clerkHairColor,"NormalColors", 3);

        // Same two-entry pattern as Custom_HairType, created as its own list.
        var comedianHairType = randomSelection.CreateRandomList("Comedian_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(comedianHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(comedianHairType,"FemaleStyles", 3);

        var comedianHairColor = randomSelection.CreateRandomList("Comedian_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(comedianHairColor,"NormalColors", 3);

        // Cop and Cop2 receive identical pairs of lists, each built by separate calls.
        var copHairType = randomSelection.CreateRandomList("Cop_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(copHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(copHairType,"FemaleStyles", 3);

        var copHairColor = randomSelection.CreateRandomList("Cop_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(copHairColor,"NormalColors", 3);

        // The Cop2 prefix gives this pair names distinct from Cop, even though the contents match.
        var cop2HairType = randomSelection.CreateRandomList("Cop2_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(cop2HairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(cop2HairType,"FemaleStyles", 3);

        var cop2HairColor = randomSelection.CreateRandomList("Cop2_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(cop2HairColor,"NormalColors", 3);


        // A single head entry with no matching colour list built in this method, unlike most types
        // here.
        var copBotHairType = randomSelection.CreateRandomList("CopBot_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(copBotHairType,"CopBotHead", 3);

        // Courier and Demolitionist below follow the MaleStyles plus FemaleStyles pattern with the
        // NormalColors colour list.
        var courierHairType = randomSelection.CreateRandomList("Courier_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(courierHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(courierHairType,"FemaleStyles", 3);

        var courierHairColor = randomSelection.CreateRandomList("Courier_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(courierHairColor,"NormalColors", 3);

        var demolitionistHairType = randomSelection.CreateRandomList("Demolitionist_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(demolitionistHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(demolitionistHairType,"FemaleStyles", 3);

        var demolitionistHairColor = randomSelection.CreateRandomList("Demolitionist_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(demolitionistHairColor,"NormalColors", 3);


        // Same head-plus-White pattern as Alien, Gorilla and Robot; the variable
        // robotPlayerEyeColor holds the list named RobotPlayer_HairColor.
        var robotPlayerHairType = randomSelection.CreateRandomList("RobotPlayer_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(robotPlayerHairType,"RobotPlayerHead", 3);

        var robotPlayerEyeColor = randomSelection.CreateRandomList("RobotPlayer_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(robotPlayerEyeColor,"White", 3);

        // Equal numbers for the two named general lists, so neither is favoured within this list.
        var doctorHairType = randomSelection.CreateRandomList("Doctor_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(doctorHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(doctorHairType,"FemaleStyles", 3);


        var doctorHairColor = randomSelection.CreateRandomList("Doctor_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(doctorHairColor,"NormalColors", 3);


        // Hoodie is also an entry in NotHairStyles and CanHaveFacialHairStyles; here it is this
        // type's only hair entry.
        var drugDealerHairType = randomSelection.CreateRandomList("DrugDealer_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(drugDealerHairType,"Hoodie", 3);


        var drugDealerHairColor = randomSelection.CreateRandomList("DrugDealer_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(drugDealerHairColor,"NormalColors", 3);


        // Firefighter, Gangbanger and GangbangerB below all repeat the MaleStyles plus
        // FemaleStyles type list and the NormalColors colour list.
        var firefighterHairType = randomSelection.CreateRandomList("Firefighter_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(firefighterHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(firefighterHairType,"FemaleStyles", 3);


        var firefighterHairColor = randomSelection.CreateRandomList("Firefighter_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(firefighterHairColor,"NormalColors", 3);



        var gangbangerHairType = randomSelection.CreateRandomList("Gangbanger_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(gangbangerHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(gangbangerHairType,"FemaleStyles", 3);

        var gangbangerHairColor = randomSelection.CreateRandomList("Gangbanger_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(gangbangerHairColor,"NormalColors", 3);



        // The B suffix keeps these names distinct from the Gangbanger pair above; only the list
        // name string separates them.
        var gangbangerBHairType = randomSelection.CreateRandomList("GangbangerB_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(gangbangerBHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(gangbangerBHairType,"FemaleStyles", 3);


        var gangbangerBHairColor = randomSelection.CreateRandomList("GangbangerB_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(gangbangerBHairColor,"NormalColors", 3);


        // Single head entry with White as the only colour, matching the Alien and Robot pattern.
        var gorillaHairType = randomSelection.CreateRandomList("Gorilla_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(gorillaHairType,"GorillaHead", 3);

        var gorillaEyeColor = randomSelection.CreateRandomList("Gorilla_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(gorillaEyeColor,"White", 3);

        // Guard and Guard2 each get their own PunkStyles list and, below, their own WildColors
        // list, so the two types can be changed separately.
        var guardHairType = randomSelection.CreateRandomList("Guard_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(guardHairType,"PunkStyles", 3);

        var guard2HairType = randomSelection.CreateRandomList("Guard2_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(guard2HairType,"PunkStyles", 3);

        // Guards draw colours from WildColors instead of NormalColors.
        var guardHairColor = randomSelection.CreateRandomList("Guard_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(guardHairColor,"WildColors", 3);

        var guard2HairColor = randomSelection.CreateRandomList("Guard2_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(guard2HairColor,"WildColors", 3);

        // Hacker and Hobo below follow the common two-entry type list and NormalColors colour
        // list.
        var hackerHairType = randomSelection.CreateRandomList("Hacker_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(hackerHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(hackerHairType,"FemaleStyles", 3);

        var hackerHairColor = randomSelection.CreateRandomList("Hacker_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(hackerHairColor,"NormalColors", 3);


        var hoboHairType = randomSelection.CreateRandomList("Hobo_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(hoboHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(hoboHairType,"FemaleStyles", 3);

        var hoboHairColor = randomSelection.CreateRandomList("Hobo_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(hoboHairColor,"NormalColors", 3);

        // Unlike the other single-head types, which pair with White, HologramHead is paired with
        // the NormalColors list.
        var hologramHairType = randomSelection.CreateRandomList("Hologram_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(hologramHairType,"HologramHead", 3);

        var hologramHairColor = randomSelection.CreateRandomList("Hologram_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(hologramHairColor,"NormalColors", 3);

        // Names MaleStyles only, so this type's list never includes the FemaleStyles entry.
        var mafiaHairType = randomSelection.CreateRandomList("Mafia_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(mafiaHairType,"MaleStyles", 3);



        var mafiaHairColor = randomSelection.CreateRandomList("Mafia_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(mafiaHairColor,"NormalColors", 3);



        // Standard MaleStyles and FemaleStyles pair with equal numbers.
        var mayorHairType = randomSelection.CreateRandomList("Mayor_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(mayorHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(mayorHairType,"FemaleStyles", 3);


        var mayorHairColor = randomSelection.CreateRandomList("Mayor_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(mayorHairColor,"NormalColors", 3);


        // MaleStyles only, as with Mafia, ShapeShifter, Werewolf and Wrestler.
        var mechPilotHairType = randomSelection.CreateRandomList("MechPilot_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(mechPilotHairType,"MaleStyles", 3);



        var mechPilotHairColor = randomSelection.CreateRandomList("MechPilot_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(mechPilotHairColor,"NormalColors", 3);


        // Bald as the only entry, with White as the only colour below.
        var mechEmptyHairType = randomSelection.CreateRandomList("MechEmpty_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(mechEmptyHairType,"Bald", 3);


        var mechEmptyHairColor = randomSelection.CreateRandomList("MechEmpty_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(mechEmptyHairColor,"White", 3);


        // Three entries at 3 each, so each of MaleStyles, FemaleStyles and PunkStyles has a third
        // of the total of 9.
        var musicianHairType = randomSelection.CreateRandomList("Musician_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(musicianHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(musicianHairType,"FemaleStyles", 3);
        randomSelection.CreateRandomElement(musicianHairType,"PunkStyles", 3);



        // Only WildColors, so this list has no entry for the ordinary colour list.
        var musicianHairColor = randomSelection.CreateRandomList("Musician_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(musicianHairColor,"WildColors", 3);


        // Repeats the eight inline entries of Clerk_HairType.
        var officeDroneHairType = randomSelection.CreateRandomList("OfficeDrone_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(officeDroneHairType,"Military", 3);
        randomSelection.CreateRandomElement(officeDroneHairType,"Normal", 3);
        randomSelection.CreateRandomElement(officeDroneHairType,"NormalHigh", 3);
        randomSelection.CreateRandomElement(officeDroneHairType,"Spiky", 3);
        randomSelection.CreateRandomElement(officeDroneHairType,"SpikyShort", 3);
        randomSelection.CreateRandomElement(officeDroneHairType,"Balding", 3);
        randomSelection.CreateRandomElement(officeDroneHairType,"Sidewinder", 3);
        randomSelection.CreateRandomElement(officeDroneHairType,"Curtains", 3);

        var officeDroneHairColor = randomSelection.CreateRandomList("OfficeDrone_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(officeDroneHairColor,"NormalColors", 3);

        // Standard two-entry type list and NormalColors colour list.
        var resistanceLeaderHairType = randomSelection.CreateRandomList("ResistanceLeader_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(resistanceLeaderHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(resistanceLeaderHairType,"FemaleStyles", 3);

        var resistanceLeaderHairColor = randomSelection.CreateRandomList("ResistanceLeader_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(resistanceLeaderHairColor,"NormalColors", 3);

        // Single RobotHead entry with White below; the variable robotEyeColor names the
        // Robot_HairColor list.
        var robotHairType = randomSelection.CreateRandomList("Robot_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(robotHairType,"RobotHead", 3);

        var robotEyeColor = randomSelection.CreateRandomList("Robot_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(robotEyeColor,"White", 3);

        // The entry BaldingStyles matches the general list built near the top, which holds Bald,
        // Balding and Sidewinder.
        var scientistHairType = randomSelection.CreateRandomList("Scientist_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(scientistHairType,"BaldingStyles", 3);

        var scientistHairColor = randomSelection.CreateRandomList("Scientist_HairColor", "HairColors","");
        // Grey is a colour entry taken straight from the colour names, not the name of a list like
        // NormalColors.
        randomSelection.CreateRandomElement(scientistHairColor,"Grey", 3);

        // ShapeShifter takes only MaleStyles, though its skin list above is separate from
        // SkinColor.
        var shapeShifterHairType = randomSelection.CreateRandomList("ShapeShifter_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(shapeShifterHairType,"MaleStyles", 3);

        var shapeShifterHairColor = randomSelection.CreateRandomList("ShapeShifter_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(shapeShifterHairColor,"NormalColors", 3);


        // Shopkeeper, Slave, Thief and UpperCruster below repeat this two-entry type pattern with
        // NormalColors.
        var shopkeeperHairType = randomSelection.CreateRandomList("Shopkeeper_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(shopkeeperHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(shopkeeperHairType,"FemaleStyles", 3);

        var shopkeeperHairColor = randomSelection.CreateRandomList("Shopkeeper_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(shopkeeperHairColor,"NormalColors", 3);

        var slaveHairType = randomSelection.CreateRandomList("Slave_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(slaveHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(slaveHairType,"FemaleStyles", 3);

        var slaveHairColor = randomSelection.CreateRandomList("Slave_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(slaveHairColor,"NormalColors", 3);

        // SlavemasterMask is also an entry in NotHairStyles; here it is the only entry.
        var slavemasterHairType = randomSelection.CreateRandomList("Slavemaster_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(slavemasterHairType,"SlavemasterMask", 3);

        var slavemasterHairColor = randomSelection.CreateRandomList("Slavemaster_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(slavemasterHairColor,"White", 3);

        // Names the two short-style lists built near the top rather than MaleStyles and
        // FemaleStyles.
        var soldierHairType = randomSelection.CreateRandomList("Soldier_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(soldierHairType,"ShortStyles", 3);
        randomSelection.CreateRandomElement(soldierHairType,"ShortFemaleStyles", 3);

        var soldierHairColor = randomSelection.CreateRandomList("Soldier_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(soldierHairColor,"NormalColors", 3);

        var thiefHairType = randomSelection.CreateRandomList("Thief_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(thiefHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(thiefHairType,"FemaleStyles", 3);

        var thiefHairColor = randomSelection.CreateRandomList("Thief_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(thiefHairColor,"NormalColors", 3);



        var upperCrusterHairType = randomSelection.CreateRandomList("UpperCruster_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(upperCrusterHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(upperCrusterHairType,"FemaleStyles", 3);

        var upperCrusterHairColor = randomSelection.CreateRandomList("UpperCruster_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(upperCrusterHairColor,"NormalColors", 3);

        // Type follows the common pattern, while the colour list below holds only Black.
        var vampireHairType = randomSelection.CreateRandomList("Vampire_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(vampireHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(vampireHairType,"FemaleStyles", 3);

        var vampireHairColor = randomSelection.CreateRandomList("Vampire_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(vampireHairColor,"Black", 3);

        // Werewolf uses MaleStyles with NormalColors; WerewolfB below uses the WerewolfHead entry
        // with White, so the two types differ.
        var werewolfHairType = randomSelection.CreateRandomList("Werewolf_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(werewolfHairType,"MaleStyles", 3);

        var werewolfHairColor = randomSelection.CreateRandomList("Werewolf_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(werewolfHairColor,"NormalColors", 3);

        // Single WerewolfHead entry, also found in NotHairStyles.
        var werewolfBHairType = randomSelection.CreateRandomList("WerewolfB_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(werewolfBHairType,"WerewolfHead", 3);

        var werewolfBHairColor = randomSelection.CreateRandomList("WerewolfB_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(werewolfBHairColor,"White", 3);



        // Worker and Zombie below both use the MaleStyles plus FemaleStyles type list.
        var workerHairType = randomSelection.CreateRandomList("Worker_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(workerHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(workerHairType,"FemaleStyles", 3);

        var workerHairColor = randomSelection.CreateRandomList("Worker_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(workerHairColor,"NormalColors", 3);



        // MaleStyles only, with NormalColors for colour.
        var wrestlerHairType = randomSelection.CreateRandomList("Wrestler_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(wrestlerHairType,"MaleStyles", 3);

        var wrestlerHairColor = randomSelection.CreateRandomList("Wrestler_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(wrestlerHairColor,"NormalColors", 3);

        // Zombie skin comes from ZombieSkinColor near the top, but hair still draws from the
        // ordinary style lists.
        var zombieHairType = randomSelection.CreateRandomList("Zombie_HairType", "HairTypes","");
        randomSelection.CreateRandomElement(zombieHairType,"MaleStyles", 3);
        randomSelection.CreateRandomElement(zombieHairType,"FemaleStyles", 3);


        // The last list created; nothing follows it in the method.
        var zombieHairColor = randomSelection.CreateRandomList("Zombie_HairColor", "HairColors","");
        randomSelection.CreateRandomElement(zombieHairColor,"NormalColors", 3);




    }


}
