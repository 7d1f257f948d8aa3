<?xml version="1.0" encoding="utf-8"?>
<banners>
    <banner>
        <id>com.example.game1</id>
        <link>https://play.example/store/apps/details?id=com.example.game1</link>
        <bannerImage>http://www.promo.example/img/group1_banner.png</bannerImage>
        <groupName>Cooking</groupName>
        <displayText>More cooking games</displayText>
        <groupColor>#F5A623</groupColor>
    </banner>
    <banner>
        <id>com.example.game3</id>
        <link>https://play.example/store/apps/details?id=com.example.game3</link>
        <bannerImage>http://www.promo.example/img/group2_banner.png</bannerImage>
        <groupName>Dress up</groupName>
        <displayText>More dress up games</displayText>
        <groupColor>#D0021B</groupColor>
    </banner>
</banners>
