namespace MELSALIX {
    internal class DSP_Constants {
        
        public const int MultCtrlDelGrowAlg2 = 341;
        
        public const int MultCtrlDelGrowAlg4 = 339;
        
        public const int MultCtrlDelGrowAlg5 = 338;
        
        public const int EQ1940Invert2gain = 345;
        
        public const int EQ1940Invert3gain = 346;
        
        public const int EQ1940Invert1gain = 342;
        
        public const int EQ1940Invert5gain = 343;
        
        public const int MultCtrlDelGrowAlg1 = 337;
        
        public const int MultCtrlDelGrowAlg6 = 336;
        
        public const int EQ1940Invert4gain = 347;
        
        public const int EQ1940Invert6gain = 344;
        
        public const int MultCtrlDelGrowAlg3 = 340;
        
        public const int PEQ1Chan40B1 = 283;
        
        public const int PEQ1Chan41B1 = 284;
        
        public const int PEQ1Chan42B1 = 285;
        
        public const int PEQ1Chan41A1 = 286;
        
        public const int PEQ1Chan42A1 = 287;
        
        public const int PEQ1Chan40B2 = 288;
        
        public const int PEQ1Chan41B2 = 289;
        
        public const int PEQ1Chan42B2 = 290;
        
        public const int PEQ1Chan41A2 = 291;
        
        public const int PEQ1Chan42A2 = 292;
        
        public const int PEQ1Chan40B3 = 293;
        
        public const int PEQ1Chan41B3 = 294;
        
        public const int PEQ1Chan42B3 = 295;
        
        public const int PEQ1Chan41A3 = 296;
        
        public const int PEQ1Chan42A3 = 297;
        
        public const int PEQ1Chan40B4 = 298;
        
        public const int PEQ1Chan41B4 = 299;
        
        public const int PEQ1Chan42B4 = 300;
        
        public const int PEQ1Chan41A4 = 301;
        
        public const int PEQ1Chan42A4 = 302;
        
        public const int PEQ1Chan40B5 = 303;
        
        public const int PEQ1Chan41B5 = 304;
        
        public const int PEQ1Chan42B5 = 305;
        
        public const int PEQ1Chan41A5 = 306;
        
        public const int PEQ1Chan42A5 = 307;
        
        public const int PEQ1Chan40B6 = 308;
        
        public const int PEQ1Chan41B6 = 309;
        
        public const int PEQ1Chan42B6 = 310;
        
        public const int PEQ1Chan41A6 = 311;
        
        public const int PEQ1Chan42A6 = 312;
        
        public const int PEQ1Chan40B7 = 313;
        
        public const int PEQ1Chan41B7 = 314;
        
        public const int PEQ1Chan42B7 = 315;
        
        public const int PEQ1Chan41A7 = 316;
        
        public const int PEQ1Chan42A7 = 317;
        
        public const int PEQ1Chan50B1 = 108;
        
        public const int PEQ1Chan51B1 = 109;
        
        public const int PEQ1Chan52B1 = 110;
        
        public const int PEQ1Chan51A1 = 111;
        
        public const int PEQ1Chan52A1 = 112;
        
        public const int PEQ1Chan50B2 = 113;
        
        public const int PEQ1Chan51B2 = 114;
        
        public const int PEQ1Chan52B2 = 115;
        
        public const int PEQ1Chan51A2 = 116;
        
        public const int PEQ1Chan52A2 = 117;
        
        public const int PEQ1Chan50B3 = 118;
        
        public const int PEQ1Chan51B3 = 119;
        
        public const int PEQ1Chan52B3 = 120;
        
        public const int PEQ1Chan51A3 = 121;
        
        public const int PEQ1Chan52A3 = 122;
        
        public const int PEQ1Chan50B4 = 123;
        
        public const int PEQ1Chan51B4 = 124;
        
        public const int PEQ1Chan52B4 = 125;
        
        public const int PEQ1Chan51A4 = 126;
        
        public const int PEQ1Chan52A4 = 127;
        
        public const int PEQ1Chan50B5 = 128;
        
        public const int PEQ1Chan51B5 = 129;
        
        public const int PEQ1Chan52B5 = 130;
        
        public const int PEQ1Chan51A5 = 131;
        
        public const int PEQ1Chan52A5 = 132;
        
        public const int PEQ1Chan50B6 = 133;
        
        public const int PEQ1Chan51B6 = 134;
        
        public const int PEQ1Chan52B6 = 135;
        
        public const int PEQ1Chan51A6 = 136;
        
        public const int PEQ1Chan52A6 = 137;
        
        public const int PEQ1Chan50B7 = 138;
        
        public const int PEQ1Chan51B7 = 139;
        
        public const int PEQ1Chan52B7 = 140;
        
        public const int PEQ1Chan51A7 = 141;
        
        public const int PEQ1Chan52A7 = 142;
        
        public const int PEQ1Chan10B1 = 143;
        
        public const int PEQ1Chan11B1 = 144;
        
        public const int PEQ1Chan12B1 = 145;
        
        public const int PEQ1Chan11A1 = 146;
        
        public const int PEQ1Chan12A1 = 147;
        
        public const int PEQ1Chan10B2 = 148;
        
        public const int PEQ1Chan11B2 = 149;
        
        public const int PEQ1Chan12B2 = 150;
        
        public const int PEQ1Chan11A2 = 151;
        
        public const int PEQ1Chan12A2 = 152;
        
        public const int PEQ1Chan10B3 = 153;
        
        public const int PEQ1Chan11B3 = 154;
        
        public const int PEQ1Chan12B3 = 155;
        
        public const int PEQ1Chan11A3 = 156;
        
        public const int PEQ1Chan12A3 = 157;
        
        public const int PEQ1Chan10B4 = 158;
        
        public const int PEQ1Chan11B4 = 159;
        
        public const int PEQ1Chan12B4 = 160;
        
        public const int PEQ1Chan11A4 = 161;
        
        public const int PEQ1Chan12A4 = 162;
        
        public const int PEQ1Chan10B5 = 163;
        
        public const int PEQ1Chan11B5 = 164;
        
        public const int PEQ1Chan12B5 = 165;
        
        public const int PEQ1Chan11A5 = 166;
        
        public const int PEQ1Chan12A5 = 167;
        
        public const int PEQ1Chan10B6 = 168;
        
        public const int PEQ1Chan11B6 = 169;
        
        public const int PEQ1Chan12B6 = 170;
        
        public const int PEQ1Chan11A6 = 171;
        
        public const int PEQ1Chan12A6 = 172;
        
        public const int PEQ1Chan10B7 = 173;
        
        public const int PEQ1Chan11B7 = 174;
        
        public const int PEQ1Chan12B7 = 175;
        
        public const int PEQ1Chan11A7 = 176;
        
        public const int PEQ1Chan12A7 = 177;
        
        public const int PEQ1Chan20B1 = 178;
        
        public const int PEQ1Chan21B1 = 179;
        
        public const int PEQ1Chan22B1 = 180;
        
        public const int PEQ1Chan21A1 = 181;
        
        public const int PEQ1Chan22A1 = 182;
        
        public const int PEQ1Chan20B2 = 183;
        
        public const int PEQ1Chan21B2 = 184;
        
        public const int PEQ1Chan22B2 = 185;
        
        public const int PEQ1Chan21A2 = 186;
        
        public const int PEQ1Chan22A2 = 187;
        
        public const int PEQ1Chan20B3 = 188;
        
        public const int PEQ1Chan21B3 = 189;
        
        public const int PEQ1Chan22B3 = 190;
        
        public const int PEQ1Chan21A3 = 191;
        
        public const int PEQ1Chan22A3 = 192;
        
        public const int PEQ1Chan20B4 = 193;
        
        public const int PEQ1Chan21B4 = 194;
        
        public const int PEQ1Chan22B4 = 195;
        
        public const int PEQ1Chan21A4 = 196;
        
        public const int PEQ1Chan22A4 = 197;
        
        public const int PEQ1Chan20B5 = 198;
        
        public const int PEQ1Chan21B5 = 199;
        
        public const int PEQ1Chan22B5 = 200;
        
        public const int PEQ1Chan21A5 = 201;
        
        public const int PEQ1Chan22A5 = 202;
        
        public const int PEQ1Chan20B6 = 203;
        
        public const int PEQ1Chan21B6 = 204;
        
        public const int PEQ1Chan22B6 = 205;
        
        public const int PEQ1Chan21A6 = 206;
        
        public const int PEQ1Chan22A6 = 207;
        
        public const int PEQ1Chan20B7 = 208;
        
        public const int PEQ1Chan21B7 = 209;
        
        public const int PEQ1Chan22B7 = 210;
        
        public const int PEQ1Chan21A7 = 211;
        
        public const int PEQ1Chan22A7 = 212;
        
        public const int PEQ1Chan30B1 = 213;
        
        public const int PEQ1Chan31B1 = 214;
        
        public const int PEQ1Chan32B1 = 215;
        
        public const int PEQ1Chan31A1 = 216;
        
        public const int PEQ1Chan32A1 = 217;
        
        public const int PEQ1Chan30B2 = 218;
        
        public const int PEQ1Chan31B2 = 219;
        
        public const int PEQ1Chan32B2 = 220;
        
        public const int PEQ1Chan31A2 = 221;
        
        public const int PEQ1Chan32A2 = 222;
        
        public const int PEQ1Chan30B3 = 223;
        
        public const int PEQ1Chan31B3 = 224;
        
        public const int PEQ1Chan32B3 = 225;
        
        public const int PEQ1Chan31A3 = 226;
        
        public const int PEQ1Chan32A3 = 227;
        
        public const int PEQ1Chan30B4 = 228;
        
        public const int PEQ1Chan31B4 = 229;
        
        public const int PEQ1Chan32B4 = 230;
        
        public const int PEQ1Chan31A4 = 231;
        
        public const int PEQ1Chan32A4 = 232;
        
        public const int PEQ1Chan30B5 = 233;
        
        public const int PEQ1Chan31B5 = 234;
        
        public const int PEQ1Chan32B5 = 235;
        
        public const int PEQ1Chan31A5 = 236;
        
        public const int PEQ1Chan32A5 = 237;
        
        public const int PEQ1Chan30B6 = 238;
        
        public const int PEQ1Chan31B6 = 239;
        
        public const int PEQ1Chan32B6 = 240;
        
        public const int PEQ1Chan31A6 = 241;
        
        public const int PEQ1Chan32A6 = 242;
        
        public const int PEQ1Chan30B7 = 243;
        
        public const int PEQ1Chan31B7 = 244;
        
        public const int PEQ1Chan32B7 = 245;
        
        public const int PEQ1Chan31A7 = 246;
        
        public const int PEQ1Chan32A7 = 247;
        
        public const int PEQ1Chan60B1 = 248;
        
        public const int PEQ1Chan61B1 = 249;
        
        public const int PEQ1Chan62B1 = 250;
        
        public const int PEQ1Chan61A1 = 251;
        
        public const int PEQ1Chan62A1 = 252;
        
        public const int PEQ1Chan60B2 = 253;
        
        public const int PEQ1Chan61B2 = 254;
        
        public const int PEQ1Chan62B2 = 255;
        
        public const int PEQ1Chan61A2 = 256;
        
        public const int PEQ1Chan62A2 = 257;
        
        public const int PEQ1Chan60B3 = 258;
        
        public const int PEQ1Chan61B3 = 259;
        
        public const int PEQ1Chan62B3 = 260;
        
        public const int PEQ1Chan61A3 = 261;
        
        public const int PEQ1Chan62A3 = 262;
        
        public const int PEQ1Chan60B4 = 263;
        
        public const int PEQ1Chan61B4 = 264;
        
        public const int PEQ1Chan62B4 = 265;
        
        public const int PEQ1Chan61A4 = 266;
        
        public const int PEQ1Chan62A4 = 267;
        
        public const int PEQ1Chan60B5 = 268;
        
        public const int PEQ1Chan61B5 = 269;
        
        public const int PEQ1Chan62B5 = 270;
        
        public const int PEQ1Chan61A5 = 271;
        
        public const int PEQ1Chan62A5 = 272;
        
        public const int PEQ1Chan60B6 = 273;
        
        public const int PEQ1Chan61B6 = 274;
        
        public const int PEQ1Chan62B6 = 275;
        
        public const int PEQ1Chan61A6 = 276;
        
        public const int PEQ1Chan62A6 = 277;
        
        public const int PEQ1Chan60B7 = 278;
        
        public const int PEQ1Chan61B7 = 279;
        
        public const int PEQ1Chan62B7 = 280;
        
        public const int PEQ1Chan61A7 = 281;
        
        public const int PEQ1Chan62A7 = 282;
        
        public const int NxNMixer1940Alg1_00_00 = 12;
        
        public const int NxNMixer1940Alg1_00_01 = 13;
        
        public const int NxNMixer1940Alg1_00_02 = 14;
        
        public const int NxNMixer1940Alg1_00_03 = 15;
        
        public const int NxNMixer1940Alg1_00_04 = 16;
        
        public const int NxNMixer1940Alg1_00_05 = 17;
        
        public const int NxNMixer1940Alg1_01_00 = 18;
        
        public const int NxNMixer1940Alg1_01_01 = 19;
        
        public const int NxNMixer1940Alg1_01_02 = 20;
        
        public const int NxNMixer1940Alg1_01_03 = 21;
        
        public const int NxNMixer1940Alg1_01_04 = 22;
        
        public const int NxNMixer1940Alg1_01_05 = 23;
        
        public const int NxNMixer1940Alg1_02_00 = 24;
        
        public const int NxNMixer1940Alg1_02_01 = 25;
        
        public const int NxNMixer1940Alg1_02_02 = 26;
        
        public const int NxNMixer1940Alg1_02_03 = 27;
        
        public const int NxNMixer1940Alg1_02_04 = 28;
        
        public const int NxNMixer1940Alg1_02_05 = 29;
        
        public const int NxNMixer1940Alg1_03_00 = 30;
        
        public const int NxNMixer1940Alg1_03_01 = 31;
        
        public const int NxNMixer1940Alg1_03_02 = 32;
        
        public const int NxNMixer1940Alg1_03_03 = 33;
        
        public const int NxNMixer1940Alg1_03_04 = 34;
        
        public const int NxNMixer1940Alg1_03_05 = 35;
        
        public const int NxNMixer1940Alg1_04_00 = 36;
        
        public const int NxNMixer1940Alg1_04_01 = 37;
        
        public const int NxNMixer1940Alg1_04_02 = 38;
        
        public const int NxNMixer1940Alg1_04_03 = 39;
        
        public const int NxNMixer1940Alg1_04_04 = 40;
        
        public const int NxNMixer1940Alg1_04_05 = 41;
        
        public const int NxNMixer1940Alg1_05_00 = 42;
        
        public const int NxNMixer1940Alg1_05_01 = 43;
        
        public const int NxNMixer1940Alg1_05_02 = 44;
        
        public const int NxNMixer1940Alg1_05_03 = 45;
        
        public const int NxNMixer1940Alg1_05_04 = 46;
        
        public const int NxNMixer1940Alg1_05_05 = 47;
        
        public const int MuteNoSlewAlg1mute = 330;
        
        public const int MuteNoSlewAlg2mute = 331;
        
        public const int MuteNoSlewAlg3mute = 332;
        
        public const int MuteNoSlewAlg4mute = 333;
        
        public const int MuteNoSlewAlg5mute = 334;
        
        public const int MuteNoSlewAlg6mute = 335;
        
        public const int SWGain1940DBAlg1target = 318;
        
        public const int SWGain1940DBAlg1step = 319;
        
        public const int SWGain1940DBAlg2target = 320;
        
        public const int SWGain1940DBAlg2step = 321;
        
        public const int SWGain1940DBAlg3target = 322;
        
        public const int SWGain1940DBAlg3step = 323;
        
        public const int SWGain1940DBAlg4target = 324;
        
        public const int SWGain1940DBAlg4step = 325;
        
        public const int SWGain1940DBAlg5target = 326;
        
        public const int SWGain1940DBAlg5step = 327;
        
        public const int SWGain1940DBAlg6target = 328;
        
        public const int SWGain1940DBAlg6step = 329;
        
        public const int EQ1940Dual10B1 = 48;
        
        public const int EQ1940Dual11B1 = 49;
        
        public const int EQ1940Dual12B1 = 50;
        
        public const int EQ1940Dual11A1 = 51;
        
        public const int EQ1940Dual12A1 = 52;
        
        public const int EQ1940Dual10B2 = 53;
        
        public const int EQ1940Dual11B2 = 54;
        
        public const int EQ1940Dual12B2 = 55;
        
        public const int EQ1940Dual11A2 = 56;
        
        public const int EQ1940Dual12A2 = 57;
        
        public const int EQ1940Dual10B3 = 58;
        
        public const int EQ1940Dual11B3 = 59;
        
        public const int EQ1940Dual12B3 = 60;
        
        public const int EQ1940Dual11A3 = 61;
        
        public const int EQ1940Dual12A3 = 62;
        
        public const int EQ1940Dual10B4 = 63;
        
        public const int EQ1940Dual11B4 = 64;
        
        public const int EQ1940Dual12B4 = 65;
        
        public const int EQ1940Dual11A4 = 66;
        
        public const int EQ1940Dual12A4 = 67;
        
        public const int EQ1940Dual20B1 = 68;
        
        public const int EQ1940Dual21B1 = 69;
        
        public const int EQ1940Dual22B1 = 70;
        
        public const int EQ1940Dual21A1 = 71;
        
        public const int EQ1940Dual22A1 = 72;
        
        public const int EQ1940Dual20B2 = 73;
        
        public const int EQ1940Dual21B2 = 74;
        
        public const int EQ1940Dual22B2 = 75;
        
        public const int EQ1940Dual21A2 = 76;
        
        public const int EQ1940Dual22A2 = 77;
        
        public const int EQ1940Dual20B3 = 78;
        
        public const int EQ1940Dual21B3 = 79;
        
        public const int EQ1940Dual22B3 = 80;
        
        public const int EQ1940Dual21A3 = 81;
        
        public const int EQ1940Dual22A3 = 82;
        
        public const int EQ1940Dual20B4 = 83;
        
        public const int EQ1940Dual21B4 = 84;
        
        public const int EQ1940Dual22B4 = 85;
        
        public const int EQ1940Dual21A4 = 86;
        
        public const int EQ1940Dual22A4 = 87;
        
        public const int EQ1940Dual30B1 = 88;
        
        public const int EQ1940Dual31B1 = 89;
        
        public const int EQ1940Dual32B1 = 90;
        
        public const int EQ1940Dual31A1 = 91;
        
        public const int EQ1940Dual32A1 = 92;
        
        public const int EQ1940Dual30B2 = 93;
        
        public const int EQ1940Dual31B2 = 94;
        
        public const int EQ1940Dual32B2 = 95;
        
        public const int EQ1940Dual31A2 = 96;
        
        public const int EQ1940Dual32A2 = 97;
        
        public const int EQ1940Dual30B3 = 98;
        
        public const int EQ1940Dual31B3 = 99;
        
        public const int EQ1940Dual32B3 = 100;
        
        public const int EQ1940Dual31A3 = 101;
        
        public const int EQ1940Dual32A3 = 102;
        
        public const int EQ1940Dual30B4 = 103;
        
        public const int EQ1940Dual31B4 = 104;
        
        public const int EQ1940Dual32B4 = 105;
        
        public const int EQ1940Dual31A4 = 106;
        
        public const int EQ1940Dual32A4 = 107;
        
        public const int EQ1940Invert7gain = 6;
        
        public const int EQ1940Invert8gain = 7;
        
        public const int EQ1940Invert9gain = 8;
        
        public const int EQ1940Invert10gain = 9;
        
        public const int EQ1940Invert11gain = 10;
        
        public const int EQ1940Invert12gain = 11;
        
        public const int ReadBackAlg1 = 2074;
        
        public const int ReadBack_Data_1 = 306;
        
        public const int ReadBack_Data_2 = 318;
        
        public const int ReadBack_Data_3 = 330;
        
        public const int ReadBack_Data_4 = 342;
        
        public const int ReadBack_Data_5 = 354;
        
        public const int ReadBack_Data_6 = 366;
        
        public const int ReadBack_Data_7 = 570;
        
        public const int ReadBack_Data_8 = 582;
        
        public const int ReadBack_Data_9 = 594;
        
        public const int ReadBack_Data_10 = 606;
        
        public const int ReadBack_Data_11 = 618;
        
        public const int ReadBack_Data_12 = 630;
        
        public const int ReadBack_Data_13 = 3282;
        
        public const int ReadBack_Data_14 = 3294;
        
        public const int ReadBack_Data_15 = 3306;
        
        public const int ReadBack_Data_16 = 3318;
        
        public const int ReadBack_Data_17 = 3330;
        
        public const int ReadBack_Data_18 = 3342;
        
        public const int DCBlockAlgDoublePrec1pole = 0;
        
        public const int DCBlockAlgDoublePrec2pole = 1;
        
        public const int DCBlockAlgDoublePrec3pole = 2;
        
        public const int DCBlockAlgDoublePrec4pole = 3;
        
        public const int DCBlockAlgDoublePrec5pole = 4;
        
        public const int DCBlockAlgDoublePrec6pole = 5;
    }
}
