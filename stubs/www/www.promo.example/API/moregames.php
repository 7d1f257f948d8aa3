<?xml version="1.0" encoding="utf-8"?>
<banners>
    <banner>
        <id>com.example.game1</id>
        <title>Example Game 1</title>
        <link>https://play.example/store/apps/details?id=com.example.game1</link>
        <icon>http://www.promo.example/img/game1_icon.png</icon>
        <bannerImage>http://www.promo.example/img/game1_banner.png</bannerImage>
        <image>http://www.promo.example/img/game1_image.png</image>
        <portrait>http://www.promo.example/img/game1_portrait.png</portrait>
        <landscape>http://www.promo.example/img/game1_landscape.png</landscape>
        <featured>1</featured>
    </banner>
    <banner>
        <id>com.example.game2</id>
        <title>Example Game 2</title>
        <link>https://play.example/store/apps/details?id=com.example.game2</link>
        <icon>http://www.promo.example/img/game2_icon.png</icon>
        <bannerImage>http://www.promo.example/img/game2_banner.png</bannerImage>
        <image>http://www.promo.example/img/game2_image.png</image>
        <portrait>http://www.promo.example/img/game2_portrait.png</portrait>
        <landscape>http://www.promo.example/img/game2_landscape.png</landscape>
        <featured>1</featured>
    </banner>
    <banner>
        <id>com.example.game3</id>
        <title>Example Game 3</title>
        <link>https://play.example/store/apps/details?id=com.example.game3</link>
        <icon>http://www.promo.example/img/game3_icon.png</icon>
        <bannerImage>http://www.promo.example/img/game3_banner.png</bannerImage>
        <image>http://www.promo.example/img/game3_image.png</image>
        <portrait>http://www.promo.example/img/game3_portrait.png</portrait>
        <landscape>http://www.promo.example/img/game3_landscape.png</landscape>
        <featured>0</featured>
    </banner>
    <banner>
        <id>com.example.game4</id>
        <title>Example Game 4</title>
        <link>https://play.example/store/apps/details?id=com.example.game4</link>
        <icon>http://www.promo.example/img/game4_icon.png</icon>
        <bannerImage>http://www.promo.example/img/game4_banner.png</bannerImage>
        <image>http://www.promo.example/img/game4_image.png</image>
        <portrait>http://www.promo.example/img/game4_portrait.png</portrait>
        <landscape>http://www.promo.example/img/game4_landscape.png</landscape>
        <featured>0</featured>
    </banner>
    <banner>
        <id>com.example.game5</id>
        <title>Example Game 5</title>
        <link>https://play.example/store/apps/details?id=com.example.game5</link>
        <icon>http://www.promo.example/img/game5_icon.png</icon>
        <bannerImage>http://www.promo.example/img/game5_banner.png</bannerImage>
        <image>http://www.promo.example/img/game5_image.png</image>
        <portrait>http://www.promo.example/img/game5_portrait.png</portrait>
        <landscape>http://www.promo.example/img/game5_landscape.png</landscape>
        <featured>0</featured>
    </banner>
</banners>
